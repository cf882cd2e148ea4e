using UnityEngine;

/// <summary>
/// The menu, on the same object as MissionChose. The menu camera's pose is kept when the menu
/// starts, so that the rider editor can put the camera back.
/// </summary>
public class MenuScript : MonoBehaviour
{
    public static Vector3 position;
    public static Quaternion rotation;
    public GameObject camera;
    public GameObject buttons;

    void Start()
    {
        position = camera.transform.position;
        rotation = camera.transform.rotation;
    }

    public void Begin()
    {
        zapni();
    }

    public void zapni()
    {
        buttons.SetActive(true);
    }
}
