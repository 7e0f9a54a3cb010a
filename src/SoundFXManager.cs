/*
 * Central audio player, reached through the static Instance set in Awake. SetMusic reads the saved
 * mute flags and the Stage index, assigns clips to every source and starts ambient and menu audio.
 * StartMusic later swaps the menu track for the stage music and sets the tension time that Update
 * watches. The other public methods each play a clip on a dedicated source; several pick a random
 * clip or the first idle source from a small pool.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour {

	 public AudioClip makiDeath;

	//Efectos sonido
	public AudioClip clashSound, spawnSound, explosion, sonidoMecha, sonidoBoton, dueloIconSound, cutTortugaSound, monedaSound, treathSound, garraSound;

    //Musica
    public AudioClip ambientalZen, ambientalPlaya, ambientalCiudad, musicaZen, musicaPlaya, musicaCiudad;

    //Menu
    public AudioClip menuSound;

    //Laser
    public AudioClip laserSound, impactSound;

    public AudioClip[] slashSound, huSound, smokeSound, martilloPiso, martilloAgua;

	//Fuentes
	public AudioSource fuenteE1, fuenteE2, fuenteE3, swordClash, swordSlash, makiSpawn, dueloIcon, cutTortuga, explosionFuente, mechaFuente, boton, musica, esfuerzo, monedaFuente, threatSource, garraSource;
	/// <summary>
	/// This is the AudioSource on this object; it carries the ambient loop and, in MakiDeath, the
	/// game-over clip.
	/// </summary>
	private AudioSource fuente;

    //Menu
    public AudioSource menuSource;

    //Laser
    public AudioSource laserSource;
    public AudioSource laserImpact1, laserImpact2, laserImpact3;

    private bool tensionCalled;
	private int nivel;
	private string nameChar;
	float segundosTension = 45;

    private bool soundFxEnabled, musicEnabled;

    public static SoundFXManager Instance
	{ get; private set; }

	void Awake () {
		Instance = this;
		fuente = GetComponent<AudioSource> ();
	}

    /// <summary>
    /// Se usa para iniciarlizar los parametros de la musica del nivel
    /// </summary>
    public void SetMusic()
	{
        //First Load
        if(!PlayerPrefsX.GetBool("NotFirstLoad")){
            // On the first run, both the music and effect flags are saved as enabled, so they
            // default to on.
            print("First Time");
            PlayerPrefsX.SetBool("NotFirstLoad",true);
            PlayerPrefsX.SetBool("MusicAvailable",true);
            PlayerPrefsX.SetBool("SoundFXAvailable",true);
        }

        //Para prender o apagar el sonido

        musicEnabled =  PlayerPrefsX.GetBool("MusicAvailable");
        soundFxEnabled = PlayerPrefsX.GetBool("SoundFXAvailable");

        // Muting only sets the mute flag; clips are still assigned and played below, so the
        // RemoveMute methods can restore sound without reloading.
        if(!musicEnabled){
            MuteMusic();
        }
        if(!soundFxEnabled){
            MuteSFX();
        }

		tensionCalled = false;
		nivel = PlayerPrefs.GetInt ("Stage");

		// Stage 0, 1 and 2 choose the Zen, Playa and Ciudad clips; any other value leaves the
		// previous clips in place.
		switch (nivel) {
		case 0:
			fuente.clip = ambientalZen;
			musica.clip = musicaZen;
			print ("Ambiental Zen");
			break;
		case 1:
			fuente.clip = ambientalPlaya;
			musica.clip = musicaPlaya;
			print ("Ambiental Playa");
			break;
		case 2:
			musica.clip = musicaCiudad;
			fuente.clip = ambientalCiudad;
			print ("Ambiental Ciudad");
			break;
		default:
			break;
		}

		fuente.Play ();

		int restart = PlayerPrefs.GetInt ("Restart");

        menuSource.clip = menuSound;
        // The menu track starts only while stage music is not already playing.
        if(!musica.isPlaying)
        {
            menuSource.Play();
        }

		//ASIGNACIÓN DE CLIPS
		swordClash.clip = clashSound;
		// The slash source starts with the first clip; SwordSlash and CortarMecha replace it on
		// every play.
		swordSlash.clip = slashSound [0];
		makiSpawn.clip = spawnSound;
        dueloIcon.clip = dueloIconSound;
        cutTortuga.clip = cutTortugaSound;
		explosionFuente.clip = explosion;
		mechaFuente.clip = sonidoMecha;
		boton.clip = sonidoBoton;
		monedaFuente.clip = monedaSound;
        threatSource.clip = treathSound;
        garraSource.clip = garraSound;
        laserSource.clip = laserSound;
        laserImpact1.clip = impactSound;
        laserImpact2.clip = impactSound;
        laserImpact3.clip = impactSound;
	}

    public void MuteSFX()
    {
        fuenteE1.mute = true;
        fuenteE2.mute = true;
        fuenteE3.mute = true;
        swordClash.mute = true;
        swordSlash.mute = true;
        makiSpawn.mute = true;
        dueloIcon.mute = true;
        cutTortuga.mute = true;
		explosionFuente.mute = true;
		mechaFuente.mute = true;
		boton.mute = true;
        monedaFuente.mute = true;
        esfuerzo.mute = true;
        threatSource.mute = true;
        garraSource.mute = true;
        laserSource.mute = true;
        laserImpact1.mute = true;
        laserImpact2.mute = true;
        laserImpact3.mute = true;
    }

    public void RemoveMuteSFX()
    {
        fuenteE1.mute = false;
        fuenteE2.mute = false;
        fuenteE3.mute = false;
        swordClash.mute = false;
        swordSlash.mute = false;
        makiSpawn.mute = false;
        dueloIcon.mute = false;
        cutTortuga.mute = false;
        explosionFuente.mute = false;
        mechaFuente.mute = false;
        boton.mute = false;
        monedaFuente.mute = false;
        esfuerzo.mute = false;
        threatSource.mute = false;
        garraSource.mute = false;
        laserSource.mute = false;
        laserImpact1.mute = false;
        laserImpact2.mute = false;
        laserImpact3.mute = false;
    }

    public void MuteMusic()
    {
        fuente.mute = true;
        musica.mute = true;
        menuSource.mute = true;
    }

    public void RemoveMuteMusic()
    {
        fuente.mute = false;
        musica.mute = false;
        menuSource.mute = false;
    }

    /// <summary>
    /// Sets the effort voice's pitch and volume per character; other names keep the inspector
    /// values. The nameChar read here is what SwordSlash branches on.
    /// </summary>
    public void Start(){
		nameChar = PlayerPrefs.GetString ("CurrentCharacter");

		if (nameChar.Equals ("Tuna")) {
			esfuerzo.pitch = 0.9f;
			esfuerzo.volume = 0.8f;
		} else if(nameChar.Equals ("Avocado")) {
			esfuerzo.pitch = 1.5f;
		}
		else if(nameChar.Equals ("Banana")) {
			esfuerzo.pitch = 0.95f;
			esfuerzo.volume = 0.9f;
		}
	}

    /// <summary>
    /// Se usa para iniciar la musica del nivel
    /// </summary>
    public void StartMusic()
	{
		nameChar = PlayerPrefs.GetString ("CurrentCharacter");
		nivel = PlayerPrefs.GetInt ("Stage");

		// Each stage sets its own tension time (52, 39 or 43 s) and clip. Stages 1 and 2 lower the
		// music volume to 0.8, and the Tuna character gets a quieter slash.
		switch (nivel) {
		case 0:
            segundosTension = 52;
            musica.clip = musicaZen;
			if (nameChar.Equals ("Tuna")) {
				swordSlash.volume = 0.6f;
				swordSlash.pitch = 0.7f;
			}
			break;
		case 1:
            segundosTension = 39;
            musica.clip = musicaPlaya;
			musica.volume = 0.8f;
			if (nameChar.Equals ("Tuna")) {
				swordSlash.volume = 0.25f;
				swordSlash.pitch = 0.9f;
			}
			break;
		case 2:
            segundosTension = 43;
            musica.clip = musicaCiudad;
			musica.volume = 0.8f;
			if (nameChar.Equals ("Tuna")) {
				swordSlash.volume = 0.6f;
				swordSlash.pitch = 0.7f;
			}
			break;
		default:
			break;
		}
        // Re-arms the tension event for this playthrough, and stops the menu track so it does not
        // overlap the stage music.
        tensionCalled = false;
        menuSource.Stop();
        musica.Play();
        print("Start music");
	}

	/// <summary>
	/// Restarts the music with the clip for the stage index last read by SetMusic or StartMusic.
	/// </summary>
	void Musica(){
		print ("Musica");
		musica.Stop ();

		switch (nivel) {
		case 0:
			musica.clip = musicaZen;
			break;
		case 1:
			musica.clip = musicaPlaya;
			musica.volume = 0.8f;
			break;
		case 2:
			musica.clip = musicaCiudad;
			musica.volume = 0.8f;
			break;
		default:
			break;
		}
		musica.Play ();
	}

	/// <summary>
	/// Fires GameManager's launch event once when playback passes segundosTension. It re-arms when
	/// the time drops back below the threshold, as after the track loops, so with 52 s it fires on
	/// each pass through 52 s.
	/// </summary>
	void Update(){
		//Tiempo tension
		if (musica.time >= segundosTension && !tensionCalled) {
			tensionCalled = true;
			GameManager.Instance.CallLaunchEvent ();
			print ("Comienza la parte de tensíon");
		}

		if (musica.time >= 0 && musica.time < segundosTension && tensionCalled) {
			tensionCalled = false;
			print ("Termina la parte de tensión");
		}
	}

	/// <summary>
	/// Divides by the same factor that SubirVolumen multiplies by, so a down/up pair cancels: 0.8 /
	/// 1.32 ≈ 0.606, and 0.606 × 1.32 ≈ 0.8.
	/// </summary>
	public void BajarVolumen(){
		musica.volume = musica.volume / 1.32f;
	}
	public void SubirVolumen(){
		musica.volume = musica.volume * 1.32f;
	}

	public void StopMusic(){
		//Musica
		musica.Pause ();

        //Ambiental
        fuente.Pause();
    }

	public void PlayMusic(){
		//Musica
		musica.Play ();

        //Ambiental
        fuente.Play();
    }

	public void SpawnChar(){
    
        //Spawn Sound
        makiSpawn.Play ();
	}

	public void DuelClash(){
    //Sonido Duelo
    swordClash.Play ();
	}

	public void CortarMecha(){
		swordSlash.Stop ();
		// Integer Random.Range excludes the upper bound, so this picks an index from 8 to the last
		// one, which is the part Avocado's range of 0–7 never uses. The array needs more than
		// eight entries.
		swordSlash.clip = slashSound [Random.Range (8, slashSound.Length)];
		swordSlash.Play ();
	}

	//SLASH SOUND
	public void SwordSlash(){
		// The clip depends on the character. Banana draws from all of slashSound, and Avocado from
		// indices 0–7. Tuna draws from martilloAgua on stage 1 and from martilloPiso elsewhere.
		// Any other name replays the current clip.
		swordSlash.Stop ();

		//Banana
		if (nameChar.Equals ("Banana")) {
			swordSlash.clip = slashSound [Random.Range (0, (slashSound.Length))];
		} 
		//Tuna
		else if (nameChar.Equals ("Tuna")) {
			if (nivel == 1) {
				swordSlash.clip = martilloAgua [Random.Range (0, martilloAgua.Length)];
			} else {
				swordSlash.clip = martilloPiso [Random.Range (0, martilloPiso.Length)];
			}
		} 
		//Avocado
		else if (nameChar.Equals ("Avocado")) {
			swordSlash.clip = slashSound [Random.Range (0, 8)];
		}
		swordSlash.Play ();

		//Esfuerzo
		int num = Random.Range (1, 101);
		if (num <= 50) {
			esfuerzo.clip = huSound [Random.Range (0, huSound.Length)];
			esfuerzo.Play ();
		}
	}

    /// <summary>
    /// Se usa cuando se obtiene la recompensa por duelo
    /// </summary>
	public void DueloIcon(){
		dueloIcon.Play ();
	}

    /// <summary>
    /// Se usa cuando se corta a una de las Turtles
    /// </summary>
	public void CutTortuga(){
		cutTortuga.Stop ();
		cutTortuga.Play ();
	}

    /// <summary>
    /// Reproduce el sonido de explosión de un Trooper
    /// </summary>
	public void EnemyDeath(){
        // Uses the first idle source of three, so overlapping deaths can sound together; clips
        // come from smokeSound index 2 onward. If all three are busy, fuenteE1 restarts with the
        // clip it already has.
        if(!fuenteE1.isPlaying){
            fuenteE1.clip = smokeSound [Random.Range (2, smokeSound.Length)];
            fuenteE1.Play();
        }else if(!fuenteE2.isPlaying){
            fuenteE2.clip = smokeSound [Random.Range (2, smokeSound.Length)];
            fuenteE2.Play();
        }else if(!fuenteE3.isPlaying){
            fuenteE3.clip = smokeSound [Random.Range (2, smokeSound.Length)];
            fuenteE3.Play();
        }else{
            fuenteE1.Play();
        }
	}

    /// <summary>
    /// Se usa para reproducir el sonido de Maki Death.
    /// Utilizado para la pantalla de Game Over
    /// </summary>
	public void MakiDeath(){
		// Reuses the ambient source for the game-over clip at full volume, with looping off so it
		// plays once.
		fuente.Stop ();
        fuente.loop = false;
        fuente.clip = makiDeath;
        fuente.volume = 1;
        fuente.Play ();
	}

    /// <summary>
    /// Reproduce el sonido de una bomba explotando
    /// </summary>
	public void ActivarExplosion(){
		explosionFuente.Stop ();
		explosionFuente.Play ();
	}

    /// <summary>
    /// Reproduce el sonido de la mecha de las bombas
    /// </summary>
	public void ActivarMecha(){
		mechaFuente.Stop ();
		mechaFuente.Play ();
	}

	public void DesactivarMecha(){
		mechaFuente.Stop ();
	}

	public void PlayButton(){
		boton.Stop ();
		boton.Play ();
	}

	public void PlayMoneda(){
		monedaFuente.Stop ();
		monedaFuente.Play ();
	}

    public void SonidoGarra() {
        garraSource.Play();
    }

    public void PlayLaser() {
        laserSource.Play();
        print("LAAASER");
    }

    /// <summary>
    /// Schedules three impact sounds a quarter second apart.
    /// </summary>
    public void PlayImpact() {
        Invoke("Impacto", 0.25f);
        Invoke("Impacto", 0.5f);
        Invoke("Impacto", 0.75f);
    }

    /// <summary>
    /// Takes the first idle impact source; if all three are still playing, that impact is skipped.
    /// </summary>
    private void Impacto() {
        if (!laserImpact1.isPlaying) {
            laserImpact1.Play();
        } else if (!laserImpact2.isPlaying) {
            laserImpact2.Play();
        } else if (!laserImpact3.isPlaying) {
            laserImpact3.Play();
        }
    }


    public void PlayTreath() {
        // Draws 1 to 100 and plays on 35 or below, about a 35% chance.
        int num = Random.Range(1, 101);
        if (num <= 35) {
            threatSource.Play();
        }
    }

    /// <summary>
    /// Fades the menu track by 0.1 every 0.2 s, so from volume 1 it reaches silence in roughly two
    /// seconds.
    /// </summary>
    public void LowMenuMusic() {
        InvokeRepeating("Lower", 0f, 0.2f);
    }

    private void Lower() {
        if (menuSource.volume > 0f) {
            menuSource.volume -= 0.1f;
        } else {
            // CancelInvoke with no name stops every pending Invoke on this component, including
            // Impacto calls queued by PlayImpact.
            CancelInvoke();
        }
    }
}
