/*
 * Chooses the level scenery at load and sets the sky from the equipped weapon. Awake picks stage
 * 0, 1 or 2, at random unless miEscenario fixes it. It saves the index as the Stage preference
 * that SoundFXManager reads, enables the matching scenery and moves the floor collider. Start then
 * chooses the sky and lights.
 */
using UnityEngine;

public class StagesManager:MonoBehaviour{

    public Escenario miEscenario;
    public GameObject jardinZen, playa, ciudad, lucesDia;
    public GameObject floorCol;
    public GameObject discoModeLights;

    public Material skybox_Day, skybox_Noon, skybox_Night;
    public enum Escenario{
        Ninguno,
        Playa,
        Ciudad,
        Jardin
    }

    public GameObject[] particulas;

    public void Awake(){

        // Random.Range(0,3) yields 0, 1 or 2. The enum order differs from these indices, so the
        // switch maps Jardin to 0, Playa to 1 and Ciudad to 2.
        int numEscenario = UnityEngine.Random.Range(0,3);

        if(miEscenario != Escenario.Ninguno){
            switch(miEscenario){
                case Escenario.Ciudad:
                    numEscenario = 2;
                break;
                case Escenario.Jardin:
                    numEscenario = 0;
                break;
                case Escenario.Playa:
                    numEscenario = 1;
                break;
            }
        }
        //prende el escenario escogido
        PlayerPrefs.SetInt("Stage", numEscenario);

        // Each stage puts the floor collider at its own height: -10.01, -10.501 or -9.93.
        if (numEscenario == 0) {
            jardinZen.SetActive(true);
            playa.SetActive(false);
            ciudad.SetActive(false);
            print("Jardin");
            floorCol.transform.position = new Vector3(0f, -10.01f, 0f);
        } else if (numEscenario == 1) {
            jardinZen.SetActive(false);
            playa.SetActive(true);
            SetAgua();
            print("Playa");
            ciudad.SetActive(false);
            floorCol.transform.position = new Vector3(0f, -10.501f, 0f);
        } else if (numEscenario == 2) {
            jardinZen.SetActive(false);
            playa.SetActive(false);
            ciudad.SetActive(true);
            print("Ciudad");
            floorCol.transform.position = new Vector3(0f, -9.93f, 0f);
        }
    }

    void Start() {
        string weaponName = PlayerPrefs.GetString("CurrentWeapon");
        // Two weapon keys give the night sky with the day lights off, and only the first key also
        // turns on the disco lights. Every other key gets the day sky and day lights.
        if (weaponName == "slash_dogeSword_SET2" || weaponName == "piercing_farol_SET2") {
            TimeOfDay(2);
            lucesDia.SetActive(false);
            if (weaponName == "slash_dogeSword_SET2") {
                discoModeLights.SetActive(true);
            }
        } else {
            TimeOfDay(0);
            lucesDia.SetActive(true);
            discoModeLights.SetActive(false);
        }
    }

    public void SetAgua(){
        foreach(GameObject g in particulas){
            g.SetActive(true);
        }
    }

     /// <summary>
     /// 0, 1 and 2 select the day, noon and night skybox; other values leave RenderSettings.skybox
     /// unchanged.
     /// </summary>
     public void TimeOfDay(int day) {
        if (day == 0) {
            RenderSettings.skybox = skybox_Day;
        } else if (day == 1) {
            RenderSettings.skybox = skybox_Noon;
        } else if (day == 2) {
            RenderSettings.skybox = skybox_Night;
        }
    }
}
