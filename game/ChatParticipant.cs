/*
 * Gives its object a floating HUD label: it spawns the prefab under the shared HUD root, keeps its
 * HUDText for hudText, makes it follow this transform, and registers with ChatManager.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
    public GameObject prefab;
    public Transform lookAt;

    HUDText mText;

    public HUDText hudText { get { return mText; } }

    void Start()
    {
        // Without a HUD root the label has no parent, so only this component is removed.
        if (HUDRoot.go == null)
        {
            Destroy(this);
            return;
        }

        GameObject go = NGUITools.AddChild(HUDRoot.go, prefab);
        mText = go.GetComponentInChildren<HUDText>();

        UIFollowTarget ft = go.AddComponent<UIFollowTarget>();
        ft.target = transform;

        if (ChatManager.instance != null)
            ChatManager.instance.AddParticipant(this);
    }
}
