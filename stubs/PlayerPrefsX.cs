// Replacement for the PlayerPrefsX helper, written from the game's calls: a bool is kept in
// PlayerPrefs as the int 1 or 0.
using UnityEngine;

public class PlayerPrefsX
{
	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
	}
}
