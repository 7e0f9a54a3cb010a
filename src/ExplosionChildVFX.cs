/*
 * Explosion piece that restarts from initSprite on every enable and starts its animator after a
 * random 0.1–1 s delay, so sibling pieces go off at different times. PrendeDome swaps its sprite
 * for its first child.
 */
using UnityEngine;

public class ExplosionChildVFX : MonoBehaviour {

	public Sprite initSprite;
	private Animator myAnim;
	private SpriteRenderer mySpriteR;
	private GameObject myChild;
	// Use this for initialization
	void Awake () {
		myAnim = GetComponent<Animator>();
		mySpriteR = GetComponent<SpriteRenderer>();
		myChild = transform.GetChild(0).gameObject;
		myChild.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		myAnim.enabled=false;
		mySpriteR.sprite = initSprite;
		mySpriteR.enabled=true;
		myChild.SetActive(false);
		Invoke("turnOnAnimator",Random.Range(0.1f, 1f));
	}

	void OnDisable(){
		CancelInvoke();
	}
	void turnOnAnimator(){
		myAnim.enabled=true;
	}

	public void PrendeDome(){
		mySpriteR.enabled = false;
		myChild.SetActive(true);
	}

}
