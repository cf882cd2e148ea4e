/*
 * Spline-following enemy with health and an optional UISlider bar. A Projectile collision costs
 * the dragon's full damage, and two seconds inside a Fire trigger cost half of it. When health
 * drops below 1 it hides the bar's parent, plays its sound and death animation, notifies MainGame
 * and stops following the spline.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class minion : MonoBehaviour
{
    MainGame gameEngine;

    bool dead = false;
    public UISlider hps;
    /// <summary>
    /// Taken from health in Start so the slider shows a fraction; for example, 60 of 100 gives 0.6.
    /// </summary>
    int maxHp;
    public int health = 100;
    float duration = 2;

    // Use this for initialization
    void Start()
    {
        gameEngine = GameObject.FindGameObjectWithTag("Game").GetComponent<MainGame>();
        maxHp = health;

    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Projectile")
        {
            Coll(col.gameObject);
        }
               
    }

    private void OnEnable()
    {
        if (dead)
        {
            GetComponent<Animation>().enabled = false;
        }
        else
            GetComponent<Animation>().enabled = true;
    }

    private void OnTriggerStay(Collider other)
    {
        if (dead)
            return;

        // The countdown runs only while inside a Fire trigger, so the burn hit needs about
        // duration seconds of total contact.
        if (other.tag == "Fire" && duration > 0)
        {
            duration -= Time.deltaTime;
            if (duration <= 0)
            {
                duration /= duration;
                Coll(other.gameObject);
            }
        }
    }

    private void Coll(GameObject other)
    {
        if(!dead)
        {
            if (other.tag == "Projectile" || other.tag == "Fire")
            {
                // Integer division: a damage of 15 takes 7 from fire.
                if (other.tag == "Fire")
                    health -= GameScript.dragon.GetComponent<Dragon>().damage / 2;
                else
                    health -= GameScript.dragon.GetComponent<Dragon>().damage;

                if(hps!=null)
                hps.sliderValue = (float)health / maxHp;

                if (health < 1 && !dead)
                {
                    if (hps != null)
                    hps.transform.parent.gameObject.SetActive(false);
                    dead = true;
                    GetComponent<AudioSource>().Play();
                    gameEngine.MinionDestroying();
                    GetComponent<FollowSpline>().enabled = false;

                    GetComponent<Animation>().Play("death");
                }
            }

        }
        
    }
}
