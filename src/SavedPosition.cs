using UnityEngine;

/// <summary>
/// Reads back a start position that a popup saved with Vector3.ToString () ("(x, y, z)"); the
/// drag scripts put their item back there on release.
/// </summary>
public class SavedPosition {

	public static Vector3 Read (string key) {
		string[] xyz = PlayerPrefs.GetString (key).Trim ('(', ')').Split (',');
		System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
		return new Vector3 (float.Parse (xyz [0], c), float.Parse (xyz [1], c), float.Parse (xyz [2], c));
	}
}
