/*
 * Manages the home scene's menu: moving from the home panel to the game panel, an exit prompt on
 * Escape, and a sound toggle saved as the string preference Sound. On start it defaults Sound to
 * On, restores the matching toggle objects, and goes straight into the game when the Restart flag
 * set by the game's restart button is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Home : MonoBehaviour {

    public GameObject HomeScreen, GameScreen, ExitScreen, SoundOff, SoundOn;

    Animation anim;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // A missing key reads back empty, so a first launch defaults to On.
        if (PlayerPrefs.GetString("Sound") == string.Empty)
        {
            PlayerPrefs.SetString("Sound", "On");
        }


        // Each button method is named for the button pressed, not the state it saves:
        // SoundOffButton stores On and shows the SoundOn object.
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            SoundOffButton();
        }
        else
        {
            SoundOnButton();
        }

        if (PlayerPrefs.GetInt("Restart") == 1)
        {
            // Cleared first so a later normal load opens the home panel.
            PlayerPrefs.SetInt("Restart", 0);
            RestartGame();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.ExitScreen.SetActive(true);
        }
    }

    public void yesButtonExit()
    {
        Application.Quit();
    }

    void RestartGame()
    {
        HomeScreen.SetActive(false);
        GameScreen.SetActive(true);
    }

    public void PlayButton()
    {
        HomeScreen.SetActive(false);
        GameScreen.SetActive(true);
    }

    /// <summary>
    /// Plays the play animation, then swaps panels after half a second.
    /// </summary>
    IEnumerator WaitPlay()
    {
        GameObject.Find("play").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(0.5f);
        HomeScreen.SetActive(false);
        GameScreen.SetActive(true);
    }

    public void SoundOffButton()
    {
        PlayerPrefs.SetString("Sound", "On");
        SoundOff.SetActive(false);
        SoundOn.SetActive(true);
    }


    public void SoundOnButton()
    {
        PlayerPrefs.SetString("Sound", "Off");
        SoundOff.SetActive(true);
        SoundOn.SetActive(false);
    }
}
