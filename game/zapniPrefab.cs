/*
 * Hides itself 0.2 seconds after Start, then once a second switches its own object by distance to
 * the Dragon-tagged object, using 120 units as the threshold.
 */
using UnityEngine;

public class zapniPrefab : MonoBehaviour {
    GameObject hrac;
    bool zaply = false;
    bool zaply2 = false;
    float distance;

    // Use this for initialization
    public void Start()
    {
        hrac = GameObject.FindGameObjectWithTag("Dragon");
        Invoke("vypni", 0.2f);
        InvokeRepeating("test", 1f, 1f);
    }
    

    void test()
    {

        hrac = GameObject.FindGameObjectWithTag("Dragon");
        distance = Vector3.Distance(transform.position, hrac.transform.position);
        // zaply remembers the last switch, so each crossing of 120 acts once; a distance of
        // exactly 120 changes nothing.
        if (distance < 120 && !zaply)
        {
            zapni();
            zaply = true;
        }
        else if (distance > 120 && zaply)
        {
            vypni();
            zaply = false;
        }
    }

    public void vypni()
    {
        this.gameObject.SetActive(false);
    }

    public void zapni()
    {
        this.gameObject.SetActive(true);
    }

}
