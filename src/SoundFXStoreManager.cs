/*
 * Plays the store's button and purchase sounds from two AudioSources, and mutes both when the
 * sound-effects preference is off.
 */
using UnityEngine;

public class SoundFXStoreManager : MonoBehaviour {
    public static SoundFXStoreManager Instance {get; private set; }
    void Awake()
    {
        // Set in Awake so other scripts reach PlayButton and CompraButton through Instance. fuente
        // is assigned only in Start, so PlayButton needs Start to have run.
        Instance = this;
    }
    public AudioClip botonSound;
    public AudioClip compraSound;
    public AudioSource fuenteCompra;
    AudioSource fuente;

    bool soundFxEnabled;
    bool musicEnabled;

    void Start () {
        fuente = gameObject.GetComponent<AudioSource> ();
        musicEnabled = PlayerPrefsX.GetBool("MusicAvailable");
        soundFxEnabled = PlayerPrefsX.GetBool("SoundFXAvailable");

        if(!musicEnabled)
        {
            MuteMusic();
        }
        if(!soundFxEnabled)
        {
            MuteSFX();
        }
        fuenteCompra.clip = compraSound;
        fuente.clip = botonSound;
    }
    void MuteMusic()
    {
    }
    void MuteSFX()
    {
        fuente.mute = true;
        fuenteCompra.mute = true;
    }
    public void PlayButton()
    {
        // Stopping first makes a repeated press restart the clip from the beginning.
        fuente.Stop ();
        fuente.Play ();
    }
    public void CompraButton()
    {
        fuenteCompra.Stop ();
        fuenteCompra.Play ();
    }
    void Update () {

    }
}
