/*
 * Keeps this effect facing the main camera each frame; AcabaVFX activates miBomba.
 */
using UnityEngine;

public class VFXBomba : MonoBehaviour {

    public GameObject miBomba;
    void Start()
    {
    }

    void Update()
    {
        transform.LookAt(Camera.main.transform.position, -Vector3.up);
    }

    public void AcabaVFX()
    {
        miBomba.SetActive(true);
    }
}
