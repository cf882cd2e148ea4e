/*
 * Drives one level button on the mission map. Start decides from GameScript.levels whether the
 * level unlocks and how many stars to show, and OnClick loads the level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mission : MonoBehaviour
{
    public GameObject[] stars;
    public string sceneName;
    public GameObject locked;
    public int numberOfLvl;
    private bool playAble;
    // Start is called before the first frame update
    void Start()
    {
        // Level 1 is always playable; any other level is playable when its own entry,
        // levels[numberOfLvl - 1], is nonzero.
        if (numberOfLvl == 1)
        {
            playAble = true;
        }
        else if (GameScript.levels[numberOfLvl - 1] > 0)
        {
            playAble = true;
        }
        else if (GameScript.levels[numberOfLvl - 1] < 0)
        {
            playAble = true;
        }
        // A stored 2 activates stars[0] and stars[1]; zero or negative shows none.
        for (int i = 0; i < GameScript.levels[numberOfLvl - 1]; i++)
        {
            stars[i].SetActive(true);

        }
        if (playAble)
        {
            locked.SetActive(false);
        }
    }

    void Play()
    {
        if (playAble)
        {
            // A sceneName of "3" loads the scene "level 3".
            SceneManager.LoadScene("level " + sceneName);
        }
    }
    void OnClick()
    {
        Play();
    }
    void Update()
    {
        
    }
}
