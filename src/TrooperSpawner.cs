using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TrooperSpawner : MonoBehaviour {
	public bool spawning;
	public SwipeManager SwipeM;
	public int numberSpawns;
	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject Enemy3;
	public GameObject Enemy4;
	public GameObject Enemy5;
	public GameObject Enemy6;
	public GameObject Enemy7;
	public GameObject Enemy8;
	public GameObject myHoudini;
	public GameObject myHapposai;
	private List<GameObject> EnemyList;
	private int numTries;
	private int difficulty;
	private int reactionRate;
	public GameObject ExplosionesVFX;
	private float spawnRate = 1f;
	public float maxDifSpeed = 3.0f;

	
	void Start () {
		spawning = false;
		EnemyList = new List<GameObject>();
		EnemyList.Add(Enemy1);
		EnemyList.Add(Enemy2);
		EnemyList.Add(Enemy3);
		EnemyList.Add(Enemy4);
		EnemyList.Add(Enemy5);
		EnemyList.Add(Enemy6);
		EnemyList.Add(Enemy7);
		EnemyList.Add(Enemy8);
		numberSpawns = 0;
		StartSpawning ();
	}

	public void StartSpawning(){
		numberSpawns = 0;
		float wave = GameManager.Instance.wave;

		//Es la sentencia que hace que los minions spawneen más duro.
		if((wave)%5 == 0){ //cada +5 oleadas suba speed (multiplica 5)
			// Only on waves that are multiples of 5; wave 5 adds 0.48, wave 10 adds 1.08, and it
			// adds up across calls.
			maxDifSpeed += (wave-1) * 0.12f; //entre más alta es la oleada, más grande es el maxDifSpeed.
		}

		// Drops 0.12 per call down to a floor of 0.1 s, so from 1.0 it reaches the floor by the
		// eighth call.
		spawnRate -= 0.12f; //disminuimos más y mas el spawnRate por cada iteración, lo que hace que minions spawneen mas rápido
		if(spawnRate < 0.1f){ //ponemos un límite inferior a la velocidad de spawn, si baja de 0.1 ya no hay avance
			spawnRate = 0.1f;
		}

		spawning = false;

		if (wave >= 3) { //para {wave} alto aparece houdini
			// Wave 3 gives every 20 s and wave 10 every 6 s; from wave 12 on it stays at 2 s, since a
			// repeat of 0 or less is refused.
			float houdiniR = 20 - (wave - 3) * 2; // dicta en qué momento aparecerá Houdini. Mediante un cálculo.
			if(houdiniR < 2f){
				houdiniR = 2f;
			}
			InvokeRepeating("SpawnHoudini", houdiniR, houdiniR);
		}
		if(wave >= 2){
			int ramdomHap = Random.Range(0,10);
			// A roll of 5 to 9 is a 50% chance of a delayed spawn, unless one is already active.
			if(ramdomHap > 4 && !myHapposai.activeSelf){
				Invoke("SpawnHapposai", Random.Range(15f,20f));
			}
		}
	}

	public void killAllEnemies(){
		foreach (GameObject thisEnemy in EnemyList) {
			if (thisEnemy.activeSelf) {
				thisEnemy.GetComponent<Trooper>().forceKill();
			}
		}

		if(myHapposai.activeSelf){
			myHapposai.GetComponent<Happosai>().killMe();
		}

		if(myHoudini.activeSelf){
			myHoudini.GetComponent<HoudiniTrooper>().killMe();
		}
	}

	public void StopSpawning(){
		StopAllCoroutines ();
		CancelInvoke ();
		spawning = true;
		if(myHapposai.activeSelf){
			myHapposai.GetComponent<Happosai>().killMe();
		}
	}
	void Update () {
		// The coroutine sets spawning true at once, so only one spawn is waiting at a time;
		// realSpawn clears it again.
		if (!spawning) {
			StartCoroutine (SpawnEnemy ());
		} 
	}

	IEnumerator SpawnEnemy(){
		spawning = true;
		yield return new WaitForSeconds (spawnRate);
		numTries = 0;
		realSpawn ();
	}

	void SpawnHoudini(){
		print ("spawnHoudini");
		myHoudini.SetActive (true);
		numberSpawns++;

		if( ExplosionesVFX.activeSelf){
			myHoudini.GetComponent<HoudiniTrooper>().killMe();
		}
	}

	void SpawnHapposai(){
		myHapposai.SetActive(true);
		if( ExplosionesVFX.activeSelf){
			myHapposai.GetComponent<Happosai>().killMe();
		}
	}
	public bool NoEnemies(){
		foreach (GameObject thisEnemy in EnemyList) {
			if (thisEnemy.activeSelf) {
				return false;
			}
		}
		if (myHoudini.activeSelf) {
			return false;
		}
		return true;
	}

	void realSpawn(){
		// Picks a random slot of the eight; if it is active, retries by recursion until numTries
		// passes 10, then gives up for this cycle.
		int chosenOne = Random.Range (0, 8);
		if (!EnemyList [chosenOne].activeSelf) {
			EnemyList [chosenOne].SetActive (true);
			Trooper trooper = EnemyList[chosenOne].GetComponent<Trooper>();
			trooper.ReStart();
			trooper.SelectType();
			trooper.maxSpeed = maxDifSpeed;
			// Speeds range over a band of width 2 below maxDifSpeed, e.g. 1 to 3 at the start.
			trooper.minSpeed = maxDifSpeed - 2;
			numberSpawns++;
			print ("SumaSpawns");
			spawning = false;
			SoundFXManager.Instance.PlayTreath ();

			// If explosions are playing, a new arrival dies at once.
			if( ExplosionesVFX.activeSelf){
				trooper.forceKill();
			}
		}else{
			numTries++;

			if(numTries>10){
				print("No encontre :(");
				spawning = false;
				return;
			}

			realSpawn();
		}
	}
	public void TurnOffMinions(){
		foreach (GameObject thisEnemy in EnemyList) {
			thisEnemy.SetActive(false);
		}
	}
}
