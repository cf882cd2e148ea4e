using UnityEngine;

/// <summary>
/// The dragon in play. Its special attacks are prefabs; GetSpecial(i) sets one off at the dragon.
/// </summary>
public class Dragon : MonoBehaviour
{
    public GameObject projectile;
    public GameObject camera;
    public int damage;
    public GameObject[] specials = new GameObject[0];

    void Awake()
    {
        GameScript.dragon = gameObject;
    }

    void Start()
    {
        // Shows the rider chosen in the editor on this dragon.
        GetComponentInChildren<InitializingChar>().Init();
    }

    public int NumberOfSpecials()
    {
        return specials.Length;
    }

    /// <summary>
    /// False for a special that the dragon lacks.
    /// </summary>
    public bool GetSpecial(int i)
    {
        if (i >= specials.Length)
            return false;
        Instantiate(specials[i], transform.position, transform.rotation);
        return true;
    }
}
