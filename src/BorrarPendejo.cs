/*
 * Saves this object's local pose once and gives it and every descendant a PosRot component,
 * disabling only the root's PosRot. On each enable it snaps back to that pose and then tweens 2
 * units down local X and 3 up in world Y.
 */
using UnityEngine;
using DG.Tweening;
public class BorrarPendejo : MonoBehaviour {
	private Vector3 origPos;
	private Quaternion rot;
	private bool UnaVezNo = true;

	// Use this for initialization
	void Awake () {
		origPos = transform.localPosition;
		rot = transform.localRotation;


		RecursiveChild(transform);
		GetComponent<PosRot>().enabled=false;
	}
	void OnEnable(){
		transform.localPosition = origPos;
		transform.localRotation = rot;
		// The first enable follows Awake directly, so only re-enables send Acomodate down the
		// hierarchy.
		if(UnaVezNo){
			UnaVezNo = false;
		}else{
			BroadcastMessage("Acomodate");
		}
		Invoke("AgregaImpulso",.01f);
	}

	void AgregaImpulso(){
		transform.DOLocalMoveX(transform.localPosition.x-2,.2f);
		transform.DOMoveY(transform.position.y+3,.3f);
		
	}

	void RecursiveChild(Transform objeto){

		if(objeto.childCount>0){
			for(int i = 0; i<objeto.childCount; i++){
				Transform hijo = objeto.GetChild(i);

				RecursiveChild(hijo);

				if(objeto.gameObject.GetComponent<PosRot>()==null){
					objeto.gameObject.AddComponent<PosRot>();
				}
			}
		}else{
			if(objeto.gameObject.GetComponent<PosRot>()==null){
				objeto.gameObject.AddComponent<PosRot>();
			}
		}


	}
}
