/*
 * A bomb whose fuse, the mecha child, must be cut before its timer runs out. Each enable restores
 * the state saved in Awake. It reads a time from the SpawnBombas component two parents up, then
 * schedules flashing three seconds early and the explosion at that time. Cutting cancels the
 * explosion and reports to that same component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Bomba : MonoBehaviour {
	public GameObject mecha;
	public GameObject mechaVFX;
	BoxCollider myCol;

	//Para bombas tuto, la posición donde se pierden los rayos
	public Vector3 targetPos;
	Vector3 origPos;

	float timeToBlow;
	float almostTimeToBlow;
	Quaternion origRot;
	/// <summary>
	/// Set by a cut so that a flash already scheduled by OnEnable stays off, since cortaBomba
	/// cancels only Explota.
	/// </summary>
	bool isMechaCut;

	void Awake()
	{
		isMechaCut = false;
		myCol = GetComponent<BoxCollider>();
		origPos = mecha.transform.localPosition;
		origRot = transform.rotation;
	}

	void OnEnable () {
		isMechaCut = false;
		SoundFXManager.Instance.ActivarMecha();
		GetComponentInChildren<FlashingBomb>().enabled = false;
		myCol.enabled = true;
		mecha.transform.localPosition = origPos;
		mechaVFX.SetActive(true);
	    timeToBlow = transform.parent.parent.gameObject.GetComponent<SpawnBombas>().getTimeToBlow();
	    almostTimeToBlow = transform.parent.parent.gameObject.GetComponent<SpawnBombas>().getTimeToBlow();
	    // With a time of 10, flashing starts at 7 and the explosion comes at 10.
	    almostTimeToBlow -= 3;
	    Invoke("ParpadeoBombas", almostTimeToBlow);
	    Invoke("Explota", timeToBlow);
	    transform.rotation = origRot;
	    transform.DOLocalRotate(new Vector3(0,0,90), 50);
	    transform.parent.parent.gameObject.GetComponent<SpawnBombas>().activaPanelTrasero();
	}

	void Update () {
	}

	public void cortaBomba()
	{
		SoundFXManager.Instance.SwordSlash();
		// Turning the collider off keeps a later swipe from cutting the bomb again.
		myCol.enabled = false;
		mecha.transform.DOLocalMove(targetPos, 0.2f);
		transform.parent.parent.gameObject.GetComponent<SpawnBombas>().MataBomba();
		isMechaCut = true;
		GetComponentInChildren<FlashingBomb>().CancelFlashingTexture();
		mechaVFX.SetActive(false);
		CancelInvoke("Explota");
	}

	public void Explota()
	{
	    transform.parent.parent.gameObject.GetComponent<SpawnBombas>().PierdeJuego();
	}

	void ParpadeoBombas()
	{
		if(!isMechaCut)
	    	GetComponentInChildren<FlashingBomb>().enabled = true;
	}
}
