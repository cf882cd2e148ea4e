/*
 * Pages a two-panel mission picker: Next and Previous swap the panels, and Back hides both, clears
 * isOpened and calls zapni on this object's MenuScript.
 */
using UnityEngine;

public class MissionChose : MonoBehaviour
{
    public GameObject choser1, choser2;
    [HideInInspector] public bool isOpened = false;
    public void SetVisible()
    {
        isOpened = true;
        choser1.SetActive(true);
    }
    public void Next()
    {
        choser2.SetActive(true);
        choser1.SetActive(false);
    }
    public void Previous()
    {
        choser2.SetActive(false);
        choser1.SetActive(true);
    }
    public void Back()
    {
        isOpened = false;
        GetComponent<MenuScript>().zapni();
        choser1.SetActive(false);
        choser2.SetActive(false);
    }
}
