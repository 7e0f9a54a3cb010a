using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads the first touch and treats a short, fast stroke as a swipe that cuts obstacles under it.
/// </summary>
public class SwipeObstacles : MonoBehaviour {

	private bool notSwiped = true;
	private float startTime;
	private bool maybeSwipe;
	private Vector2 startPos;

	public float minMagnitud;
	public float maxSwipeTime;
	public GameObject makiSwipe;

	bool AttackAnim;
	
	void Start () {
		print ("Start arrows");
		notSwiped = true;
		StartCoroutine (StartSwipe ());
		AttackAnim = false;
	}

	IEnumerator StartSwipe()
	{
		// Whole seconds from 1 to 10, since the integer max is excluded.
		int tiempoSwipe = Random.Range (1, 11);
		yield return new WaitForSeconds (tiempoSwipe);
		
		StartCoroutine(FinishSwipe());
	}

	IEnumerator FinishSwipe()//termina el tiempo para swipear
	{
		float tiempoParaSwipe = Random.Range (0.5f, 2f);
		yield return new WaitForSeconds (tiempoParaSwipe);

		if (notSwiped) {
		}

	}

	void Update () {
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			switch(touch.phase){
			case TouchPhase.Began:
				maybeSwipe = true;
				startPos = touch.position;
				startTime = Time.time;
				break;
			case TouchPhase.Moved:
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Canceled:
			// A cancelled touch is judged like an ended one.
			case TouchPhase.Ended:
				float deltaTime = Time.time - startTime;
				float deltaDist = (touch.position - startPos).magnitude;
				// A swipe must be faster than maxSwipeTime seconds and longer than minMagnitud
				// pixels.
				if(maybeSwipe && deltaTime < maxSwipeTime && deltaDist > minMagnitud){
					MakeRayVector(startPos,touch.position);
					AnimationManager.Instance.MakiAtaque();
					
					// Returns to the idle pose after the attack plays.
					Invoke("Idle", 0.6f);
					
				}else{
				}
				break;
			}
		}
	}

	void MakeRayVector (Vector2 pos1, Vector2 pos2)
	{
		// Samples run from i/50 for i = 0 to 49, so the end point itself is never cast. A 200 px
		// swipe is sampled every 4 px.
		int step = 50; //resolucion de la paricula (atraves de cuantos rays pasa la particula)
		Vector2 rayVector = pos2 - pos1; //vector del movimiento
		
		for (int i = 0; i < step; i++) {
			//lo va recorriendo
			Vector2 newPos = pos1 + (rayVector * ((float)i / (float)step));

			//todo esto es para identificar obstaculos y fallar los rays que son del fondo de la UI (imagen de la patch)
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(newPos.x, newPos.y, 0));
			RaycastHit hit;

			//aca verifica que si choca con algo que no sea la screenUI que identifica como un collider (sin este if no funciona)
			if (Physics.Raycast(ray, out hit)) {
				// Only the first collider each ray hits is considered.
				if (hit.collider.gameObject.tag == "Obstaculo") {
					hit.collider.gameObject.GetComponent<Obstacle> ().playDeath ();
				}
			}
		}
	}

	void Idle () {
		AnimationManager.Instance.EsperaDuelo();
	}
}
