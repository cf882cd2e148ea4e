using UnityEngine;

/// <summary>
/// Randomly modifies the light's intensity.
/// </summary>

public class LightFlicker : MonoBehaviour
{
	void Update ()
	{
		// Each sine lies in [-1,1] and position shifts the phase, so lights in different places
		// flicker out of step.
		float noise = Mathf.Sin(transform.position.x + 15.58213f * Time.time) + Mathf.Sin(transform.position.y + 6.4624f * Time.time);
		noise *= 0.25f;
		noise += 0.5f;
		// The noise lies in [0,1], so intensity stays between 1.5 and 1.85.
		GetComponent<Light>().intensity = 1.5f + 0.35f*noise;
	}
}
