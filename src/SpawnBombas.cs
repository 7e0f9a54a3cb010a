/*
 * Runs the bomb-cutting round. Enabling it activates a random subset of spawn points as bombs,
 * shows the bomb camera and removes the pause button. MataBomba counts cut bombs, and the last cut
 * leads to TerminaBombas, which restores camera and UI, hides this object and advances the wave.
 * PierdeJuego handles a bomb going off and leads to game over.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SpawnBombas : MonoBehaviour {

    public List<GameObject> spawnPoints;
    /// <summary>
    /// Starting positions of the spawn points, recorded once in Awake so CreaBombas can put moved
    /// bombs back every round.
    /// </summary>
    List<Vector3> origPosBombas;
    private int activeBombas;

    public CameraTransition transitions;

    public GameObject explosionParticles;

    public GameObject panelTrasero;
    public GameObject bombCamera;
    int dif = 3;

    bool firstTime;
    int numBombas;
    bool pierde;

    // Use this for initialization
    void Awake () {
        firstTime = true;
        origPosBombas = new List<Vector3>();
        foreach(GameObject spawn in spawnPoints)
        {
            origPosBombas.Add(spawn.transform.position);
        }
	}
    void OnEnable()
    {
        CreaBombas();
        bombCamera.SetActive(true);
        UIManager.Instance.QuitarBotonPausa();

        //Hace que el tutorial se vea sin problema
        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Tutorial"));
    }

    public void activaPanelTrasero()
    {
        //Activa el panel que oscurece el fondo y paredes
        bombCamera.GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
        panelTrasero.SetActive(true);
        panelTrasero.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        // SetUpdate(true) lets the fade run even while Time.timeScale is zero.
        panelTrasero.GetComponent<SpriteRenderer>().DOFade(0.7f, 0.3f).SetUpdate(true);
    }
    public void CreaBombas(){
        int i = 0;
        List<GameObject> lugares = new List<GameObject>();
        foreach (GameObject spawn in spawnPoints)
        {
            spawn.transform.position = origPosBombas[i];
            i++;
            lugares.Add(spawn);
        }
        // For example, wave 1 gives 3 bombs and wave 5 gives 7, while wave 8 would give 10, which
        // is lowered to 9. The first round of this component always uses 3.
        numBombas = 3 + (GameManager.Instance.wave -1);
        if(numBombas >= 10)
        {
            numBombas = 9;
        }
        if (firstTime)
        {
            numBombas = 3;
        }
        activeBombas = numBombas;
        int random;
        // Each pick removes the chosen point from lugares, so no point is activated twice.
        // spawnPoints must therefore hold at least numBombas entries.
        for (int j = 0; j < numBombas; j++)
        {
            random = Random.Range(0, lugares.Count);
            lugares[random].SetActive(true);
            lugares.RemoveAt(random);
        }
}
    public float getTimeToBlow()
    {
        // One extra second per bomb above three: 3 bombs give 5 s and 7 bombs give 9 s. Anything
        // larger is capped at 9.
        float time = 5 + (numBombas - 3);
        if(time > 9)
        {
            time = 9;
        }
        return time;
    }


    public void MataBomba()
    {
        activeBombas -= 1;
        // Once every bomb of the round is cut, the fuse sound stops and TerminaBombas runs 1.2 s
        // later.
        if(activeBombas <= 0)
        {
            SoundFXManager.Instance.DesactivarMecha();
            Invoke("TerminaBombas", 1.2f);
        }
    }
    
    public void PierdeJuego()
    {
        // The flag makes every call after the first do nothing, so several bombs going off
        // together cause only one game over.
        if (pierde == false)
        {
            pierde = true;
            UIManager.Instance.PonerBotonPausa();
            foreach (GameObject obj in spawnPoints)
            {
                obj.SetActive(false);
            }

            Camera.main.DOShakePosition(.5f, .2f, 10, 90f);
            explosionParticles.SetActive(true);
            Invoke("GameResults", 2);
            print("boom");
        }
    }

    void GameResults()
    {
        SoundFXManager.Instance.StopMusic();
        SoundFXManager.Instance.MakiDeath();
        GameManager.Instance.GameOver();
        
    }

    void TerminaBombas()
    {
        //Hace que se vuelva a ver el tutorial
        Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Tutorial");

        bombCamera.SetActive(false);
        transitions.RegresaMinionBombas();
        UIManager.Instance.PonerBotonPausa();
        foreach (GameObject spawn in spawnPoints)
        {
            spawn.transform.GetChild(0).gameObject.SetActive(false);
            spawn.SetActive(false);
        }
        gameObject.SetActive(false);
        // Later rounds then take their size from the wave instead of the fixed first count of
        // three.
        firstTime = false;
        GameManager.Instance.wave++;
    }
}
