using UnityEngine;

/// <summary>
/// On the object tagged Game: counts the targets destroyed in the level.
/// </summary>
public class MainGame : MonoBehaviour
{
    public int destroyedTrees;
    public int destroyedMinions;
    public int destroyedVilligers;

    public void TreeDestroying()
    {
        destroyedTrees++;
    }

    public void MinionDestroying()
    {
        destroyedMinions++;
    }

    public void VilligerDestroying()
    {
        destroyedVilligers++;
    }
}
