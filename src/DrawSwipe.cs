/*
 * Tracks the first touch each frame and moves the drawTouch marker under the finger. On release it
 * judges the touch as a swipe or not by its duration and screen-space distance, then passes the
 * result to finishDuel.
 */
using UnityEngine;

public class DrawSwipe : MonoBehaviour {
	public GameObject drawTouch;
	private bool notSwiped;
	private bool canSwipe;
	private float startTime;
	private bool maybeSwipe;
	private Vector2 startPos;
	public float minMagnitud;
	public float maxSwipeTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(0);
			// Touch Began, save position
			switch(t.phase) {
			case TouchPhase.Began:
				maybeSwipe = true;
				startPos = t.position;
				drawTouch.SetActive(true);
				startTime = Time.time;
				print(t.position);
				print(Camera.main.ScreenToWorldPoint(t.position));
				print(Camera.main.ScreenToViewportPoint(t.position));
				break;
			case TouchPhase.Moved:
				// A z of 10 places the marker ten units in front of the camera.
				drawTouch.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y,10));
				print(t.position);
				print(Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y,0)));
				print(Camera.main.ScreenToViewportPoint(new Vector3(t.position.x, t.position.y,0)));
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				float dt = Time.time - startTime;
				float magnitude = (t.position-startPos).magnitude;
				Debug.Log(magnitude);

				// Ended and Canceled share this branch. For example, a release after 0.3 s and 200
				// pixels from its start counts as a swipe when maxSwipeTime is 0.5 and minMagnitud
				// is 100.
				if(maybeSwipe && dt < maxSwipeTime && magnitude > minMagnitud ){
					
					if(canSwipe){
						notSwiped = false;
						finishDuel(true);
					}else{
						finishDuel(false);
					}
					Debug.Log("swipe");
				}else{
					Debug.Log("notSwipe");
					finishDuel(false);
				}
				break;
			}
			
			
		}
		
		
	}
	
	public void finishDuel(bool win){
		
		
	}
}
