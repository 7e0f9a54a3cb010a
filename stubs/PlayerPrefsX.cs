// Stand-in for PlayerPrefsX, a helper script that keeps booleans in PlayerPrefs as ints (1 true, 0 false).
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool (string name) => PlayerPrefs.GetInt (name) == 1;
	public static void SetBool (string name, bool value) => PlayerPrefs.SetInt (name, value ? 1 : 0);
}
