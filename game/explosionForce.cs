/*
 * Plays a random explosion clip with a slight pitch variation and pushes every rigidbody within
 * the radius away from this point. It destroys itself after waitTime unless Timeoff is set.
 */
using UnityEngine;

public class explosionForce : MonoBehaviour
{
    private AudioSource myaudio;
    public AudioClip[] explodeSounds;

    public float radius = 5f;
    public float power = 200f;

    public float waitTime = 5f;
    public float damage = 150f;
    public bool Timeoff = false;

    private Vector3 explosionPos;
    private Collider[] colliders;

    void Start()
    {
        myaudio = GetComponent<AudioSource>();

        if (!Timeoff)
            Destroy(gameObject, waitTime);

        // Range with integers excludes the upper bound and starts at 1, so slot 0 is never chosen;
        // the array needs at least two clips.
        int randomSound = Random.Range(1, explodeSounds.Length);
        myaudio.clip = explodeSounds[randomSound];
        // The pitch falls between 0.9 and 1.0.
        myaudio.pitch = 0.9f + 0.1f * Random.value;
        myaudio.PlayOneShot(myaudio.clip);

        // The played clip is swapped into slot 0, so the next pick from this array cannot repeat
        // it.
        explodeSounds[randomSound] = explodeSounds[0];
        explodeSounds[0] = myaudio.clip;

        explosionPos = transform.position;
        colliders = Physics.OverlapSphere(explosionPos, radius);

        foreach (Collider hit in colliders)
        {
            if (hit.GetComponent<Rigidbody>())
            {
                Rigidbody rb = hit.GetComponent<Rigidbody>();
                // The power is scaled by 85, so the default 200 applies 17000, with an upward
                // modifier of 3 that lifts objects.
                rb.AddExplosionForce(power * 85, explosionPos, radius, 3.0f);
            }
        }
    }
}
