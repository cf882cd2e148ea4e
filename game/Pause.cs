/*
 * Pauses and resumes play by swapping which canvases and joystick are shown and setting
 * Time.timeScale to 0 or 1. Restart and Menu reset the time scale before loading a scene
 * asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject mainCanvas;
    public GameObject mainCanvas2;
    public GameObject mainCanvas3;
    public GameObject joystick;

    void Awake()
    {
        mainCanvas3.SetActive(true);
    }


    public void Pausee()
    {
        mainCanvas.SetActive(true);
        mainCanvas2.SetActive(false);
        joystick.SetActive(false);
		Time.timeScale = 0;

    }


    public void Resume()
    {
        mainCanvas.SetActive(false);
        mainCanvas2.SetActive(true);
        joystick.SetActive(true);
		Time.timeScale = 1;

    }



    public void Restart()
    {
        // Time.timeScale persists across scene loads, so without this reset a restart from the
        // pause screen would start the new scene frozen.
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }

    public void Menu()
    {
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync("MenuScene");
    }

}
