using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the chat participants; the last ChatManager to Awake is the instance.
/// </summary>
public class ChatManager : MonoBehaviour
{
    public static ChatManager instance;
    public List<ChatParticipant> participants = new List<ChatParticipant>();

    void Awake()
    {
        instance = this;
    }

    public void AddParticipant(ChatParticipant participant)
    {
        participants.Add(participant);
    }
}
