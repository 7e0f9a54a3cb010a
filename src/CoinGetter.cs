/*
 * Shows the coin total saved under Coins in this object's Text and refreshes it on request.
 */
using UnityEngine;

using UnityEngine.UI;
public class CoinGetter : MonoBehaviour {

	Text texto;
	int monedas;
	// Use this for initialization

	void Awake(){
		texto = GetComponent<Text>();
		monedas = PlayerPrefs.GetInt("Coins");
		texto.text = monedas.ToString();
	}
	void Start () {
	
	}

	public void UpdateCoins(){
		monedas = PlayerPrefs.GetInt("Coins");
		print("Moendas actualizadas a " + monedas);
		texto.text = monedas.ToString();
	}

	/// <summary>
	/// Shows the gain separately for two seconds: with 150 saved and mon 20 it displays 130 + 20,
	/// then 150.
	/// </summary>
	public void UpdateCoins(int mon){
		monedas = PlayerPrefs.GetInt("Coins");
		monedas -= mon;

		string mon1 = monedas + " + " + mon;
		texto.text = mon1;
		Invoke("UpdateCoins",2);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
