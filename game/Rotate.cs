using UnityEngine;

/// <summary>
/// Simple script that will rotate the attached object at the specified speed.
/// </summary>

public class Rotate : MonoBehaviour
{
	public Vector3 axis;
	public float rate;

	void Update ()
	{
		// Rotates in local space by axis*rate degrees per second, e.g. axis (0,1,0) and rate 90
		// gives a quarter turn each second.
		transform.Rotate(axis * Time.deltaTime * rate);
	}
}
