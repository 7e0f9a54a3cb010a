/*
 * Shows a rewarded video through Chartboost or Unity Ads and reports a finished view to
 * UIManager.Instance.AddFinished. OnEnable prepares the network chosen by adType, and
 * ClickAdReward shows an ad there if one is ready. If that network has nothing ready or fails to
 * load, the code switches once to the other one. The tries counter, reset on each enable, stops
 * further switching, and OnDisable removes the Chartboost handlers.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdUI : MonoBehaviour
{
	/// <summary>
	/// 0 selects Chartboost and any other value selects Unity Ads; ClickAdReward reads it to pick
	/// the path.
	/// </summary>
	int adType;
	/// <summary>
	/// Counts switches to the other network since the last enable; both switching paths run only
	/// while it is 0.
	/// </summary>
	int tries;
    void Start()
    {

    }

    void Update()
    {

    }

	public void OnEnable(){
		adType = Random.Range (0, 2);
		adType = 1;
		tries = 0;
		if(adType == 0){
			print ("Chartbooster");
			Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
			Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
			Chartboost.didClickRewardedVideo += didClickRewardedVideo;
			Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
			Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
			Chartboost.willDisplayVideo += willDisplayVideo;
			Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			Chartboost.cacheRewardedVideo(CBLocation.Default);

		}else{
			print ("UnityAds");
			if (!Advertisement.isInitialized) {
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
			}
		}
	}

	/// <summary>
	/// True when either network reports a rewarded video ready, whatever adType is.
	/// </summary>
	public bool AddAvailable(){
		bool available = false;
		if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
			print ("PutosTodos");
			available = true;
		} 
		if (Advertisement.isReady()) {
			print ("PutosTodos2");
			available = true;
		}

		return available;
	}
		
	/// <summary>
	/// Switches from Unity Ads to Chartboost by subscribing the handlers and starting a cache.
	/// Raising tries to 1 means a later Chartboost load failure will not switch back to Unity Ads.
	/// </summary>
	void tryChartBoost(){
		
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		Chartboost.willDisplayVideo += willDisplayVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;

		Chartboost.cacheRewardedVideo(CBLocation.Default);
		tries++;
	}

	public void ClickAdReward(){
		if(adType == 0){
			if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
				Chartboost.showRewardedVideo(CBLocation.Default);
			} else {
				Chartboost.cacheRewardedVideo(CBLocation.Default);
			} 
		}else{
			if (Advertisement.isReady()) {
				ShowAd (null);
			} else {
				ErrorLoadingAd ();
			}
		}
	}

	void ErrorLoadingAd(){
		if (tries == 0) {
			tryChartBoost ();
		}
	}
	/// <summary>
	/// An empty zone becomes null, so it is passed the same way as the default argument.
	/// </summary>
	public void ShowAd(string zone = null) {
		if (string.IsNullOrEmpty(zone)) {
			zone = null;
		}

		ShowOptions options = new ShowOptions();
		options.pause = true;
		options.resultCallback = HandleShowResultWithReward;

		Advertisement.Show(zone, options);
	}

	private void HandleShowResultWithReward(ShowResult result) {

		switch (result) {
		case ShowResult.Finished:
			UIManager.Instance.AddFinished ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	void didDismissRewardedVideo (CBLocation location){
	}
	/// <summary>
	/// The Chartboost path grants the reward when the video closes; didCompleteRewardedVideo does
	/// nothing.
	/// </summary>
	void didCloseRewardedVideo (CBLocation location){
		UIManager.Instance.AddFinished ();

	}
	void didClickRewardedVideo (CBLocation location){
	}
	void didCacheRewardedVideo (CBLocation location){
	}
	bool shouldDisplayRewardedVideo (CBLocation location){
		return true;
	}
	void didCompleteRewardedVideo (CBLocation location, int reward){
	}
	void didDisplayRewardedVideo (CBLocation location){
	}
	void willDisplayVideo (CBLocation location){
	}
	/// <summary>
	/// Switches from Chartboost to Unity Ads. For example, with adType 0 and nothing cached, a
	/// failed load sees tries 0 and runs TryUnityAd, which sets tries to 1. If Unity Ads is still
	/// not ready, ErrorLoadingAd then sees 1 and stops.
	/// </summary>
	void didFailToLoadRewardedVideo (CBLocation location, CBImpressionError error){
		if (tries == 0) {
			TryUnityAd ();
		}
	}

	void TryUnityAd(){
		if (!Advertisement.isInitialized) {
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}

		// Readiness is checked 0.4 seconds later instead of right after Initialize.
		Invoke ("ShowUnityAd", 0.4f);
		tries++;
	}

	void ShowUnityAd(){
		if (Advertisement.isReady()) {
			ShowAd (null);
		} else {
			ErrorLoadingAd ();
		}
	}

	/// <summary>
	/// C# allows removing a handler that was never added, so this works whichever branch OnEnable
	/// took.
	/// </summary>
	void OnDisable(){
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.willDisplayVideo -= willDisplayVideo;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
	}
}
