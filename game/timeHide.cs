/*
 * Deactivates its object time seconds after each time it is enabled.
 */
using UnityEngine;

public class timeHide : MonoBehaviour {
      public float time = 2.5f;
    private void OnEnable()
    {
        Invoke("hide", time);
    }

    void hide()
    {
        gameObject.SetActive(false);
    }
}
