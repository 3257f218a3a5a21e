// Stand-in for the community PlayerPrefsX helper: a bool kept in PlayerPrefs as the int 1 or 0.
using UnityEngine;

public class PlayerPrefsX
{
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
}
