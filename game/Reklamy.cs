/*
 * Keeps a single persistent instance that shows an ad when one is ready and then blocks further
 * ads through a flag. An Invoke clears that flag 30 seconds after each call the flag doesn't
 * block.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Reklamy : MonoBehaviour
{
    public static Reklamy Instance { get { return instance; } }
    public static Reklamy instance { get; private set; }




    private bool reklama;

   

    private void Awake()
    {
        // A second copy destroys its whole root object, so only the first instance and its
        // hierarchy survive loads.
        if (instance != null && instance != this)
        {
            Destroy(transform.root.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(transform.root.gameObject);
    }

    public static void reklam()
    {
        if (instance.reklama) return;
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
            instance.reklama = true;
        }
        // This is scheduled even when no ad was ready and shown.
        instance.Invoke("ReklamaON", 30);
    }

    void ReklamaON()
    {
        reklama = false;
    }

    void OnLevelWasLoaded(int level)
    {
    }
}
