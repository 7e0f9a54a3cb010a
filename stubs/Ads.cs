// Stand-ins for the two ad services the game calls: Unity Ads (UnityEngine.Advertisements) and
// Chartboost (ChartboostSDK). No ad network is reached. Unity Ads is ready once initialised and a
// shown ad reports Finished; Chartboost never has a video. A test may make ads unavailable.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Whether the stand-in has an ad to show; a test may set it false.</summary>
		public static bool available = true;
		public static bool isInitialized { get; private set; }
		public static void Initialize (string gameId) { isInitialized = true; Debug.Log ("[ads] initialised"); }
		public static bool isReady () => isInitialized && available;
		public static void Show (string zoneId, ShowOptions options)
		{
			ShowResult result = isReady () ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log ("[ads] video shown: " + result);
			options?.resultCallback?.Invoke (result);
		}
		internal static void Reset () { available = true; isInitialized = false; }
	}
}

namespace ChartboostSDK
{
	public enum CBImpressionError { Internal, NoAdFound }

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		public static Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo,
			didCacheRewardedVideo, didDisplayRewardedVideo, willDisplayVideo;
		public static Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		public static Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		public static void cacheRewardedVideo (CBLocation location) { }
		public static bool hasRewardedVideo (CBLocation location) => false;
		public static void showRewardedVideo (CBLocation location) { }
	}
}
