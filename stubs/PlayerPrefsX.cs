// Stand-in for the outside PlayerPrefsX helper: bools and int arrays kept in PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool (string name)
	{
		return PlayerPrefs.GetInt (name, 0) == 1;
	}

	public static void SetBool (string name, bool value)
	{
		PlayerPrefs.SetInt (name, value ? 1 : 0);
	}

	/// <summary>
	/// The stored array, or defaultSize copies of defaultValue when none is stored.
	/// </summary>
	public static int[] GetIntArray (string key, int defaultValue, int defaultSize)
	{
		if (false == PlayerPrefs.HasKey (key)) {
			return Enumerable.Repeat (defaultValue, defaultSize).ToArray ();
		}
		string stored = PlayerPrefs.GetString (key);
		return stored.Length == 0 ? new int[0] : stored.Split (',').Select (int.Parse).ToArray ();
	}

	public static void SetIntArray (string key, int[] intArray)
	{
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}
}
