/*
 * Two-level distance switch for a pair of objects: both are hidden 0.2 seconds after Start. After
 * that, once a second, the Player-tagged object's distance to VzdalenyObjekt decides what is
 * shown: BlizkyObjekt within 40 units and VzdalenyObjekt within 70.
 */
using UnityEngine;

public class zapniPrefabDva : MonoBehaviour
{
    GameObject hrac;
    public GameObject BlizkyObjekt;
    public GameObject VzdalenyObjekt;
    bool zaply = false;
    bool zaply2 = false;
    float distance;

    // Use this for initialization
    public void Start()
    {
        hrac = GameObject.FindGameObjectWithTag("Player");
        Invoke("vypni", 0.2f);
        Invoke("VypniVzdaleny", 0.2f);
        InvokeRepeating("test", 1f, 1f);
    }

    void test()
    {

        // Both thresholds measure from VzdalenyObjekt, so at 50 units only VzdalenyObjekt is
        // shown.
        distance = Vector3.Distance(VzdalenyObjekt.transform.position, hrac.transform.position);
        if (distance < 40 && !zaply)
        {
            zapni();
            zaply = true;
        }
        else if (distance > 40 && zaply)
        {
            vypni();
            zaply = false;
        }

        // zaply2 tracks VzdalenyObjekt as zaply tracks BlizkyObjekt; a distance of exactly 70
        // leaves it unchanged.
        if (distance < 70 && !zaply2)
        {
            zapniVzdaleny();
            zaply2 = true;
        }
        else if (distance > 70 && zaply2)
        {
            VypniVzdaleny();
            zaply2 = false;
        }
    }

    public void vypni()
    {
        BlizkyObjekt.SetActive(false);

    }

    public void zapni()
    {
        BlizkyObjekt.SetActive(true);

    }

    void zapniVzdaleny()
    {
        VzdalenyObjekt.SetActive(true);

    }

    void VypniVzdaleny()
    {
        VzdalenyObjekt.SetActive(false);

    }
}
