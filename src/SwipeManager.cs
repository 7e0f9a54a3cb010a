/*
 * Turns quick swipes into cuts. Update follows the first touch and, when it ends, passes the start
 * and end points to MakeRayVector. That method raycasts from the main camera along the swipe and
 * acts on the first tagged object it hits. Enemies are killed and counted toward the combo, bombs
 * are cut or exploded, and Happosai is slashed. Outside the tutorial, a swipe that hits none of
 * these resets the combo.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour {

	public static SwipeManager Instance
    { get; private set; }

    public GameObject swipeObject;
    float startTime;
    bool maybeSwipe;
    Vector2 startPos;
    public float minMagnitud, maxSwipeTime;
    public TrooperSpawner tSpawner;
    public GameObject maki;
    Vector3 initPosMaki;
    Quaternion initRotMaki;

	/// <summary>
	/// Update ignores touches while this is false.
	/// </summary>
	public bool canSwipe;

	void Awake()
	{
        canSwipe = true;
        Instance = this;
        swipeObject = null;
        initPosMaki = maki.transform.position;
        initRotMaki = maki.transform.rotation;
    }

    /// <summary>
    /// Keeps the first object offered; later calls do nothing until a failed swipe sets it back to
    /// null.
    /// </summary>
    public void setSwipeObject(GameObject swipeObj){
        if(swipeObject == null){
            swipeObject = swipeObj;
        }
      
    }

	// Update is called once per frame
	void Update () {
        
		if(Input.touchCount>0 && canSwipe){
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
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                // A swipe counts only if it ends within maxSwipeTime seconds and travels more than
                // minMagnitud screen pixels. A touch that fails either test clears swipeObject.
                float swipeTime = Time.time - startTime;
                float magnitud = (touch.position - startPos).magnitude;
                if(maybeSwipe && swipeTime < maxSwipeTime && magnitud > minMagnitud){
                    MakeRayVector(startPos, touch.position);
                }else{
                   swipeObject = null;
                }
                
                break;
            }
        }
	}
    //ANIMACION DE MAKI
     void MakiAttack(Vector3 posEnemy){
        // Cancels any pending regresaMaki or IdleMaki calls before turning maki toward the enemy
        // and playing idle, then attack. The camera shakes only for one weapon key.
        CancelInvoke("regresaMaki");
        CancelInvoke("IdleMaki");
        maki.transform.LookAt (posEnemy);
		AnimationManager.Instance.MakiIdle();
        AnimationManager.Instance.MakiAtaque();
		EffectsManager.Instance.Attack();
		string key = PlayerPrefs.GetString ("CurrentWeapon");
		if (key == "blunt_martilloMadera_SET2") {
			Camera.main.GetComponent<ShakeCamera> ().Shake ();
		}
    }
    void regresaMaki(){
    }

    //SWIPE
    void MakeRayVector(Vector2 pos1, Vector2 pos2){
        // Samples 50 points at fractions i/50 from the start, so the end point itself is never
        // tested; a 500-pixel swipe is checked every 10 pixels.
        int segments = 50;
        Vector2 vectorAux = pos2 - pos1;
        for(int i = 0; i< segments; i++){
            Vector2 pos = pos1 + vectorAux * ((float)i / (float)segments);
            Ray r = Camera.main.ScreenPointToRay(pos);
            RaycastHit hit;
            // Each handled tag returns at once, so only the first tagged hit counts. Hits on other
            // colliders let the loop move on to the next sample.
            if (Physics.Raycast (r, out hit)) {
				if (hit.collider.gameObject.tag == "Trooper") {  
					hit.collider.gameObject.GetComponent<Trooper> ().killMe ();
					MakiAttack (hit.collider.gameObject.transform.position);
					ComboManager.Instance.addContador ();
					ComboManager.Instance.MultiplicaScore ();
					SoundFXManager.Instance.SwordSlash ();
					return;
				} else if (hit.collider.gameObject.tag == "TrooperTut") {  
					hit.collider.gameObject.GetComponent<TrooperTutorial> ().killMe ();
					MakiAttack (hit.collider.gameObject.transform.position);
					ComboManager.Instance.addContador ();
					ComboManager.Instance.MultiplicaScore ();
					SoundFXManager.Instance.SwordSlash ();
					return;
				} else if (hit.collider.gameObject.tag == "Houdini") {  
					hit.collider.gameObject.GetComponent<HoudiniTrooper> ().killMe ();
					MakiAttack (hit.collider.gameObject.transform.position);
					ComboManager.Instance.addContador ();
					ComboManager.Instance.MultiplicaScore ();
					SoundFXManager.Instance.SwordSlash ();
					GameManager.Instance.incrementaHoudini ();
					return;
				} else if (hit.collider.gameObject.tag == "Mecha") {
					hit.collider.gameObject.GetComponent<Bomba> ().cortaBomba ();
					GameManager.Instance.incrementaBombas ();
					return;
				} 
				else if (hit.collider.gameObject.tag == "MechaTut") {
					hit.collider.gameObject.GetComponent<TutBomba> ().cortaBomba ();
					return;
				}
				else if (hit.collider.gameObject.tag == "Bomba") {
					hit.collider.gameObject.GetComponent<BombaExplota> ().Explota ();
					return;
				}
				else if (hit.collider.gameObject.tag == "Happosai") {
					hit.collider.gameObject.GetComponent<Happosai> ().SlashMe ();
					return;
				} 
               
            }
        }

        // Reached only when no sample hit a handled tag.
        if (!GameManager.Instance.tutorial){
            ComboManager.Instance.resetCombo();
        }
    }
}
