/*
 * Villager that dies on its first hit by a Projectile- or Fire-tagged object, by collision or
 * trigger. On death it plays its sound, notifies MainGame, stops following its spline and shows
 * fire for burningTime seconds while the die animation plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class ViligarScript : MonoBehaviour
    {
        public GameObject fire;
        public int burningTime;
        MainGame gameEngine;

        /// <summary>
        /// Both contact handlers check this flag, so later hits are ignored; it is set only after
        /// the death steps have run.
        /// </summary>
        public bool dead = false;
        // Use this for initialization
        void Start()
        {
            gameEngine = GameObject.FindGameObjectWithTag("Game").GetComponent<MainGame>();

        }

        private void OnCollisionEnter(Collision col)
        {
            if(!dead)
            {
                Coll(col.gameObject);
            }
                                  
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!dead)
            {
                Coll(other.gameObject);
            }
        }
        
        private void Coll(GameObject other)
        {
            if (other.tag == "Projectile" || other.tag == "Fire")
            {
                GetComponent<AudioSource>().Play();
                gameEngine.VilligerDestroying();
                GetComponent<FollowSpline>().enabled = false;
                StartCoroutine(Wait());

                dead = true;
            }
        }

        IEnumerator Wait()
        {
            fire.SetActive(true);
            GetComponent<Animation>().Play("die");
            

            yield return new WaitForSeconds(burningTime);
            fire.SetActive(false);          

        }

        /// <summary>
        /// A dead villager that is enabled again keeps its Animation component switched off.
        /// </summary>
        private void OnEnable()
        {
            if (dead)
            {
                GetComponent<Animation>().enabled = false;
            }
            else
                GetComponent<Animation>().enabled = true;
        }
    }
}
