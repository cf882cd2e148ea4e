/*
 * Runs two special-attack buttons, each with its own countdown that drains a radial sprite while
 * its flag blocks reuse. The second button is removed for dragons with at most one special.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecialAttacks : MonoBehaviour
{
    public GameObject special2;
    public GameObject radius1;
    public GameObject radius2;
    bool isCliked = false;
    bool isCliked2 = false;

    // Start is called before the first frame update
    void Start()
    {
        if (GameScript.dragon.GetComponent<Dragon>().NumberOfSpecials() <= 1)
            Destroy(special2);
    }

    public void firstSpecial()
    {
        // Short-circuiting means GetSpecial is only asked while not cooling down, and the
        // countdown starts only if it returns true.
        if (!isCliked && GameScript.dragon.GetComponent<Dragon>().GetSpecial(0))
            StartCoroutine(Wait());
    }

    public void secondSpecial()
    {
        if (!isCliked2 && GameScript.dragon.GetComponent<Dragon>().GetSpecial(1))
            StartCoroutine(Wait2());

    }

    private IEnumerator Wait()
    {
        isCliked = true;
        // The countdown runs 34 steps one second apart. The multiplier is about 1/33, so i = 33
        // gives a fill near 1.0, i = 0 gives 0, and the button unlocks roughly 34 seconds after
        // the press.
        for (int i = 33; i >= 0; i--)
        {

            radius1.GetComponent<UISprite>().fillAmount = i * 0.03030303f;
            yield return new WaitForSeconds(1);
        }
        isCliked = false;
    }

    private IEnumerator Wait2()
    {
        isCliked2 = true;
        for (int i = 33; i >= 0; i--)
        {
            radius2.GetComponent<UISprite>().fillAmount = i * 0.03030303f;
            yield return new WaitForSeconds(1);
        }
        isCliked2 = false;
    }

}
