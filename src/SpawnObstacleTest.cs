/*
 * Spawns waves of arrows along straight lines of child spawn points, using SpawnPoint raycasts to
 * find each line. After tiempoEspera, a surviving obstacle kills the character and stops spawning.
 * Otherwise the arrows are cleared and the next wave starts, until the random wave limit is passed
 * and the GameManager event is launched.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class SpawnObstacleTest : MonoBehaviour {
	List<GameObject> spawnPoints;
	List<GameObject> obstacles;

	public GameObject prefab;
	public GameObject arrowsForward;
	public float tiempoEspera;
	public float Horizontal, Vertical;

	Animator makiAnimator;

	bool makiIsDead;
	bool _isMakiDead;

	int difficulty;
	int waves;

	int fakedifficulty;
	int countLimit;

	//ARROWS
	int arrowsWavesLimit;
	int arrowsCount;

	void Start ()
	{
		_isMakiDead = false;
		spawnPoints = new List<GameObject> ();
		obstacles = new List<GameObject> ();
		foreach (Transform child in transform) {
			if (child.gameObject.tag == "SpawnPoint") {
				spawnPoints.Add (child.gameObject);
			}
		}
		CallSpawnObj ();
	}

	public void CallSpawnObj ()
	{
		StartCoroutine (spawnObj ());
		arrowsCount = 0; 
		// Integer Range excludes its top value, so the limit is 0 to 9. AcaboTiempo continues
		// while the count is at most the limit, so a run has 1 to 10 waves.
		arrowsWavesLimit = Random.Range (0, 10);
	}

	public void killMaki ()
	{
		_isMakiDead = true;
		StopSpawning (_isMakiDead);
		CancelInvoke ("regresaMaki");
		CancelInvoke ("IdleMaki");
		AnimationManager.Instance.MakiMuerte ();
	}

	public void StopSpawning (bool _dead)
	{
		StopAllCoroutines ();
		if (_dead) {
			makiIsDead = true;
		}
	}

	void Update ()
	{
	}

	IEnumerator spawnObj ()
	{
		yield return new WaitForSeconds (0.1f);
		// Resetting here gives each wave its own set of retries.
		countLimit = 0;
		createPath ();
	}

	void createPath ()
	{
		int numPuntos = 0;
		countLimit++;
		GameObject next;
		List<GameObject> objList = new List<GameObject> ();
		int random = Random.Range (0, spawnPoints.Count);
		next = spawnPoints [random];
		objList.Add (next);
		numPuntos++;

		// One direction is picked for the whole path. Each diagonal takes two of the 12 values and
		// each straight direction one, so a diagonal comes up 8 times in 12.
		int direction = Random.Range (0, 12);
		
		// Follows the chosen direction until a finder returns null, so the line ends at the last
		// point with nothing beyond it that way.
		while (next != null) {
			if (direction == 0) {
				next = next.GetComponent<SpawnPoint> ().findNextLeft ();
				print ("izquierda");
			} else if (direction == 1) {
				next = next.GetComponent<SpawnPoint> ().findNextRight ();
				print ("derecha");
			} else if (direction == 10) {
				next = next.GetComponent<SpawnPoint> ().findNextUp ();
				print ("arriba");
			} else if (direction == 11) {
				next = next.GetComponent<SpawnPoint> ().findNextDown ();
				print ("abajo");
			} else if (direction == 2 || direction == 3) {
				next = next.GetComponent<SpawnPoint> ().findNextLeftDown ();
				Debug.Log ("abajoIzquierda");
			} else if (direction == 4 || direction == 5) {
				next = next.GetComponent<SpawnPoint> ().findNextLeftUp ();
				Debug.Log ("abajoDerecha");
			} else if (direction == 6 || direction == 7) {
				next = next.GetComponent<SpawnPoint> ().findNextRightDown ();
				Debug.Log ("abajo derecha");
			} else if (direction == 8 || direction == 9) {
				next = next.GetComponent<SpawnPoint> ().findNextRightUp ();
				Debug.Log ("arriba derecha");
			}
			if (next != null) {
				objList.Add (next);
				numPuntos++;
			}
		}

		// A line needs at least three points. Shorter ones retry with a new start and direction.
		// After the 31st failed attempt the wave is given up without starting AcaboTiempo, so no
		// further waves follow.
		if (numPuntos > 2) {
			CreateObstacles (objList);
		} else {
			if (countLimit <= 30) {
				Debug.Log ("Count limit es" + countLimit);
				createPath ();
			} else {
				print ("no encontre flechas");
			}
		}
	}

	//生成箭头
	void CreateObstacles (List<GameObject> objList)
	{
		for (int i = 0; i < objList.Count; i++) {
			float RotY = objList [i].transform.eulerAngles.y;
			// The point's Y rotation is written onto the prefab itself before cloning, so each
			// arrow takes the orientation of the point it sits on.
			prefab.transform.eulerAngles = new Vector3 (prefab.transform.eulerAngles.x,
			                                            RotY,
			                                            prefab.transform.eulerAngles.z);

			GameObject arrow = GameObject.Instantiate (prefab,                        //物体
			                                           objList [i].transform.position,//位置
			                                           prefab.transform.rotation      //角度
			);

			arrow.transform.SetParent (objList [i].transform);
			obstacles.Add (arrow);
		}
		StartCoroutine (AcaboTiempo ());
	}

	IEnumerator AcaboTiempo ()
	{
		arrowsCount++;
		yield return new WaitForSeconds (tiempoEspera);
		// Only one object tagged Obstaculo is looked up. The wave is lost if it exists and is not
		// dead.
		var obs = GameObject.FindGameObjectWithTag ("Obstaculo");

		if (obs != null && obs.GetComponent<Obstacle> ().imDead == false) {
			Debug.Log ("perdiste");
			killMaki ();
		}

		foreach (GameObject obstac in obstacles) {
			Destroy (obstac);
		}
		obstacles.Clear ();

		// makiIsDead, set through killMaki, keeps a lost wave from starting another one.
		if (!makiIsDead) {
			if (arrowsCount <= arrowsWavesLimit) {
				StartCoroutine (spawnObj ());
			} else {
				StopSpawning (_isMakiDead);
				GameManager.Instance.LaunchEvent ();
			}

		}
	}
}
