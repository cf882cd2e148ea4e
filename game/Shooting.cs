/*
 * Fires projectiles with a one-second cooldown and toggles a continuous fire effect on and off.
 * The projectile prefab comes from the selected dragon. The spawn point and animator are found by
 * tag on first use and cached. Both attacks are skipped while the dragon's FlyHit animation is
 * playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shooting : MonoBehaviour
{
    private Transform spawnPosition;
    private GameObject projectile;
    private Animator anim;
    private bool canShoot = true;
    private GameObject fire;
    public int force;
    public AudioSource source;
    public AudioSource source2;

    void Start()
    {
        projectile = GameScript.dragon.GetComponent<Dragon>().projectile;
        fire = GameObject.FindGameObjectWithTag("FireLong");
        // The reference is taken before deactivating, because FindGameObjectWithTag finds only
        // active objects; LongFire later re-enables it through this stored field.
        fire.SetActive(false);
        // The animator is fetched one second later; Shoot or LongFire called before then fetch it
        // themselves.
        Invoke("nastavitObj",1);
    }

    private void nastavitObj()
    {
        anim = GameObject.FindGameObjectWithTag("Dragon").GetComponent<Animator>();
    }

    public void Shoot()
    {
        if (anim == null) nastavitObj();
        // Checks layer 0 only; canShoot is false for the one second the Wait coroutine holds it.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("FlyHit") && canShoot)
        {
            if (spawnPosition == null)
                spawnPosition = GameObject.FindGameObjectWithTag("Fire").transform;
            anim.SetTrigger("flyBreathFire");
            source.Play();
           
            GameObject clone = Instantiate(projectile, spawnPosition.position, Quaternion.identity);
            Rigidbody rigidbody = clone.GetComponent<Rigidbody>();
            // The velocity is given in the dragon's local space and rotated into world space: with
            // force 100 it is 35 units down and 100 forward relative to the dragon.
            rigidbody.velocity = GameScript.dragon.transform.TransformDirection(new Vector3(0, -35, force));
            StartCoroutine(Wait());
            // Each projectile is removed after 10 seconds whether or not it hits anything.
            Destroy(clone, 10);
        }
    }



    IEnumerator Wait()
    {
        canShoot = false;
        yield return new WaitForSeconds(1);
        canShoot = true;
    }

    public void LongFire()
    {
        if (anim == null) nastavitObj();
        // Long fire ignores canShoot, so it can run during a projectile cooldown.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("FlyHit"))
        {
            source2.Play();
            if (spawnPosition == null)
                spawnPosition = GameObject.FindGameObjectWithTag("Fire").transform;
            fire.SetActive(true);
            // Enabling the spawn point's collider is what lets the fire register hits; EndLongFire
            // disables it again.
            spawnPosition.gameObject.GetComponent<Collider>().enabled = true;
        }

    }

    public void EndLongFire()
    {
        fire.SetActive(false);
        // The null check covers EndLongFire arriving before any Shoot or LongFire has cached the
        // spawn point.
        if (spawnPosition != null)
            spawnPosition.gameObject.GetComponent<Collider>().enabled = false;
    }





}
