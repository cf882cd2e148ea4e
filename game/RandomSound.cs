/*
 * Plays one clip picked at random from zvuky on start; the integer range excludes zvuky.Length.
 */
using UnityEngine;

public class RandomSound : MonoBehaviour {

     public AudioClip[] zvuky;
    AudioSource audio;

	// Use this for initialization
	void Start () {
        audio = GetComponent<AudioSource>();
        audio.clip = zvuky[Random.RandomRange(0, zvuky.Length)];
        audio.Play();
	}
}
