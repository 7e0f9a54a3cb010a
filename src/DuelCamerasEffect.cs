/*
 * Slides two split-screen cameras across the view for the duel, in steps of 0.08 every 0.02 s.
 * Maki's camera covers the lower half and enters from the right, while the boss camera covers the
 * upper half and enters from the left. Once they meet at x 0, it notifies GameManager, shows the
 * stare effects for 0.6 s and then slides both cameras out the opposite way. Start must run before
 * CamerasEffect, since it sets the step and the vertical offsets.
 */
using UnityEngine;
using DG.Tweening;

public class DuelCamerasEffect : MonoBehaviour {

	public Camera camMaki;
	public Camera camBoss;
	
	public GameObject stareVFX_maki;
	public GameObject stareVFX_boss;
	
	private float _camMakiY;
	private float _camBossY;
	private float _camMakiX;
	private float _camBossX;
	
	private float _changeValue ;
	
	private float _myPos;
	
	private Vector3 _originalPosMakiSurface;	
	private Vector3 _originalPosBossSurface;
	
	// Use this for initialization
	void Start () {
		_changeValue = .08f;
		_camMakiY = -.5f;
		_camBossY = 0.5f;
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	public void CamerasEffect(){
		print("Cameraseffect");
		_camMakiX = 1;
		_camBossX = -1;
		
		camMaki.enabled = true;
		camMaki.rect = new Rect(_camMakiX,_camMakiY,1,1);
		
		camBoss.enabled = true;
		camBoss.rect = new Rect(_camBossX,_camBossY,1,1);
		
		InvokeRepeating("CamerasEffectsIn",0.02f ,0.02f);
		
	}
	
	
	void CamerasEffectsIn(){
		print ("Pos " + _camMakiX);
		
		print("CameraseffectIn");
		
		_camMakiX -= _changeValue;
		_camBossX += _changeValue;
		
		// Starting from 1, twelve steps leave 0.04 and the thirteenth would pass 0, so both
		// cameras are clamped there.
		if(_camMakiX >= 0  && _camBossX <= 0  ){
			
			camMaki.rect = new Rect(_camMakiX,_camMakiY,1,1);
			camBoss.rect = new Rect(_camBossX,_camBossY,1,1);
		}else{
			_camMakiX = 0;
			_camBossX = 0;
			
			camMaki.rect = new Rect(_camMakiX,_camMakiY,1,1);
			camBoss.rect = new Rect(_camBossX,_camBossY,1,1);
			CancelInvoke ("CamerasEffectsIn");
			GameManager.Instance.BossEvent_RegresarPantallaDuelo();
			
			stareVFX_boss.SetActive(true);
			stareVFX_maki.SetActive(true);
			InvokeRepeating("CamerasEffectsOut",0.6f ,0.02f);
			Invoke("TurnOffStareVFX",0.6f);
		}		
	}
	
	void TurnOffStareVFX(){
		stareVFX_boss.SetActive(false);
		stareVFX_maki.SetActive(false);
		
	} 
	
	void CamerasEffectsOut(){
		
		_camMakiX -= _changeValue;
		_camBossX += _changeValue;
		
		if(_camMakiX >= -1 && _camBossX <= 1){
			
			camMaki.rect = new Rect(_camMakiX,_camMakiY,1,1);
			camBoss.rect = new Rect(_camBossX,_camBossY,1,1);
		}else{
			_camMakiX = -1;
			_camBossX = 1;
			
			camMaki.rect = new Rect(_camMakiX,_camMakiY,1,1);
			camBoss.rect = new Rect(_camBossX,_camBossY,1,1);
			
			// With no argument this cancels every pending Invoke on this component.
			CancelInvoke();
		}		
	}
}
