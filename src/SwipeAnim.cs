using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SwipeAnim : MonoBehaviour {
	public Image trail2;
	// Use this for initialization
	void Start () {

		DOTween.timeScale = 1;

		transform.DOLocalRotate (new Vector3 (340, 32f, 366), 0.6f).SetLoops (150).SetUpdate (true);

	}

	// Update is called once per frame
	void Update () {
	
	}
}
