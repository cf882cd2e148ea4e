// Stand-in for NGUI and its HUD Text add-on: the widgets' values that the game's scripts set,
// and AddChild / UIFollowTarget. Nothing is drawn.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab under the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}

public class HUDText : MonoBehaviour { }

/// <summary>Keeps its object at the target.</summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null) transform.position = target.position;
    }
}

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1;
}
