/*
 * A single bomb in the tutorial bomb round. Enabling it arms its collider and fuse effect, darkens
 * the background and starts a slow spin. cortaBomba disarms it and reports the cut, and Explota
 * reports a loss, both to components on the grandparent object.
 */
using UnityEngine;
using DG.Tweening;

public class TutBomba : MonoBehaviour {

    public GameObject mecha;
    public GameObject mechaVFX;
    BoxCollider myCol;
    public Vector3 targetPos;

    // Use this for initialization
    void Awake () {
        myCol = GetComponent<BoxCollider>();
    }
    private void OnEnable()
    {
        myCol.enabled = true;
        mechaVFX.SetActive(true);
        transform.parent.parent.gameObject.GetComponent<BombaTutorial>().activaPanelTrasero();
        transform.DOLocalRotate(new Vector3(0, 0, 90), 70);
    }

    public void cortaBomba()
    {
        SoundFXManager.Instance.SwordSlash();

        // Disabling the collider keeps the same bomb from being cut twice.
        myCol.enabled = false;
        mecha.transform.DOLocalMove(targetPos, 0.2f, false);
        transform.parent.parent.gameObject.GetComponent<BombaTutorial>().MataBomba();

        mechaVFX.SetActive(false);
    }

    public void Explota()
    {
        transform.parent.parent.gameObject.GetComponent<SpawnBombas>().PierdeJuego();
    }

}
