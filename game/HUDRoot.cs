using UnityEngine;

/// <summary>
/// Attaching this script to a game object will make it a parent for all HUDText objects, ensuring a consistent look.
/// </summary>

[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot : MonoBehaviour
{
	static public GameObject go;

	/// <summary>
	/// Only one root is kept; the last HUDRoot to Awake wins.
	/// </summary>
	void Awake() { go = gameObject; }
}
