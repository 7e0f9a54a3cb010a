/*
 * Rotates vfxPanel about its Z axis according to which cell of a three-by-three screen grid the
 * first touch after each enable lands in. Later touches are ignored until the object is enabled
 * again.
 */
using UnityEngine;

public class GiraVFX : MonoBehaviour {

	public GameObject vfxPanel;
	public bool done;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){

		done = true;
	}
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0 && done){

			Touch t = Input.GetTouch(0);
			// Touch coordinates start at the bottom left, so posy under 33 is the bottom row. A
			// touch at (900, 100) on a 1000 by 1000 screen gives 90 and 10, the bottom-right cell.
			float posx = t.position.x*100/Screen.width;
			float posy = t.position.y*100/Screen.height;

			if(posx < 33      && posy < 33)
				vfxPanel.transform.localRotation = new Quaternion(0,0,0,1);
			else if(posx >= 33 && posx < 66 && posy < 33)
				vfxPanel.transform.localRotation = new Quaternion(0,0,.5f,.866f);
			else if(posx >= 66 && posy < 33)
				vfxPanel.transform.localRotation = new Quaternion(0,0,.87f,.48f);
			else if(posx < 33 && posy >= 33 && posy < 66)
				vfxPanel.transform.localRotation = new Quaternion(0,0,0,1);
			else if(posx >= 33 && posx < 66 && posy >= 33 && posy < 66)
				vfxPanel.transform.localRotation = new Quaternion(0,0,0,1);
			else if(posx >= 66 && posy >= 33 && posy < 66)
				vfxPanel.transform.localRotation = new Quaternion(0,0,0,1);
			else if(posx < 33 && posy >= 66)
				vfxPanel.transform.localRotation = new Quaternion(0,0,.87f,.48f);
			else if(posx >= 33 && posx < 66 && posy >= 66)
				vfxPanel.transform.localRotation = new Quaternion(0,0,.5f,.866f);
			else
				vfxPanel.transform.localRotation = new Quaternion(0,0,0,1);

			done = false;
			print(t.position);
		}

	}
}
