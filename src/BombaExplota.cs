/*
 * Passes an explosion on to the parent Bomba, then plays the explosion sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class BombaExplota : MonoBehaviour {

	public void Explota()
	{
		transform.parent.GetComponent<Bomba>().Explota();
		SoundFXManager.Instance.ActivarExplosion();
	}
}
