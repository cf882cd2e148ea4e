/*
 * Tree that burns once when a Fire- or Projectile-tagged object hits it or enters its trigger: it
 * tells MainGame, shows fire for burningTime seconds, then blackens the leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeScript : MonoBehaviour
{
    public GameObject fire;
    public int burningTime;
    public GameObject leaves;
    GameObject gameEngine;

    /// <summary>
    /// Set on the first fire or projectile contact, so the tree burns only once.
    /// </summary>
    bool dead = false;
    // Use this for initialization
    void Start()
    {
        gameEngine = GameObject.FindGameObjectWithTag("Game");

    }

    private void OnCollisionEnter(Collision col)
    {
        Coll(col.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        Coll(other.gameObject);
    }

    private void Coll(GameObject other)
    {
        if(!dead)
        {
            if (other.tag == "Fire" || other.tag == "Projectile")
            {
                dead = true;
                // MainGame is looked up on each hit from the Game-tagged object found in Start.
                gameEngine.GetComponent<MainGame>().TreeDestroying();
                StartCoroutine(Wait());

            }

        }

        
    }

    IEnumerator Wait()
    {
        fire.SetActive(true);
        yield return new WaitForSeconds(burningTime);

        // Reading material gives this renderer its own material instance, so only these leaves
        // turn black.
        leaves.GetComponent<Renderer>().material.color = Color.black;
        fire.SetActive(false);

    }

}
