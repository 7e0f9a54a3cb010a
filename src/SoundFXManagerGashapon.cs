using UnityEngine;

/// <summary>
/// Sounds of the capsule machine; muted when sound effects are off, as in the shop.
/// </summary>
public class SoundFXManagerGashapon : MonoBehaviour {

	public static SoundFXManagerGashapon Instance { get; private set; }

	public AudioSource boton, compra, tension, hint;

	void Awake () {
		Instance = this;
	}

	void Start () {
		if (!PlayerPrefsX.GetBool ("SoundFXAvailable")) {
			boton.mute = true;
			compra.mute = true;
			tension.mute = true;
			hint.mute = true;
		}
	}

	public void PlayBoton () { boton.Stop (); boton.Play (); }
	public void PlayCompra () { compra.Stop (); compra.Play (); }
	public void PlayTension () { tension.Stop (); tension.Play (); }
	public void PlayHint () { hint.Stop (); hint.Play (); }
}
