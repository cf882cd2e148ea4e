/*
 * Projectile or Fire triggers play the die animation and sound, stop spline following where
 * present, and show fire for burningTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// An animal that dies and burns on its first trigger contact with fire or a projectile.
/// </summary>
public class zvirata : MonoBehaviour
{
    public GameObject fire;
    public int burningTime;

    bool dead=false;
    // Use this for initialization
    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(!dead)
        {
            if (other.tag == "Projectile" || other.tag == "Fire")
            {
                // The flag is set first, so a second trigger during the same death is ignored.
                dead = true;
                GetComponent<Animation>().Play("die");
                GetComponent<AudioSource>().Play();

                // Animals without FollowSpline still die; the null check skips only this step.
                if (GetComponent<FollowSpline>() != null)
                    GetComponent<FollowSpline>().enabled = false;

                StartCoroutine(Wait());

            }
        }
        
    }

    IEnumerator Wait()
    {
        fire.SetActive(true);
        GetComponent<Animation>().Play("die");
        yield return new WaitForSeconds(burningTime);

        fire.SetActive(false);

    }

    void OnEnable()
    {
        // A dead animal that is enabled again keeps its Animation component switched off.
        if (dead)
            GetComponent<Animation>().enabled = false;
        else
            GetComponent<Animation>().enabled = true;
    }
}
