/*
 * Runs a timed tap game on a 25-tile board: a target colour is drawn, each tile gets a random
 * colour, and the player taps the tiles that match the target. Controller deals a round and counts
 * matching tiles in found. ButtonPress scores a correct tap and recolours that tile through
 * UniqueColor. Update ticks the timer, deals a fresh round with two bonus seconds when found
 * reaches zero, and ends the game when time runs out. GameOverMethod saves the best score and may
 * show an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public float timer = 10f;
    public GameObject GameOverScreen, PauseScreen;

    public Color[] ButtonColors;

    private bool gameStart, gameOver, pause;
    /// <summary>
    /// found counts tiles still showing the target colour; tap is the score.
    /// </summary>
    private int currentVal, newColor, found, tap, tileColor;
    private string txt;


    // Use this for initialization
    void Start ()
    {
        pause = false;
        Controller();
    }

    public void Controller ()
    {
        // Draws indices 0 to 4, so ButtonColors needs at least five entries.
        currentVal = Random.Range(0, 5);
        GameObject.Find("UI/Color/Image").GetComponent<Image>().color = ButtonColors[currentVal];

        // Expects Board to have at least 25 children, one per tile.
        for(int i = 0; i < 25; i++)
        {
            tileColor = Random.Range(0, 5);
            if (tileColor == currentVal)
            {
                found = found + 1;
            }

            GameObject.Find("Board").transform.GetChild(i).GetComponent<Image>().color = ButtonColors[tileColor];
            GameObject.Find("Board").transform.GetChild(i).GetComponent<Animation>().Play();
        }
    }

    public void ButtonPress(int no)
    {
        // The timer starts on the first tap, whether or not it matches.
        gameStart = true;
        if(GameObject.Find("Board").transform.GetChild(no).GetComponent<Image>().color == ButtonColors[currentVal])
        {
            GameObject.Find("YesSounds").GetComponent<ClickSound>().Audioplay();
            tap = tap + 1;
            found = found - 1;
            GameObject.Find("Board").transform.GetChild(no).GetComponent<Animation>().Play();

            UniqueColor(no);
        }
        else
        {
            GameObject.Find("NoSounds").GetComponent<ClickSound>().Audioplay();
        }
    }

    public void UniqueColor(int no)
    {
        // Draws again until the colour differs from the target, so a tapped tile cannot match
        // again this round; each draw hits the target with chance 1 in 5.
        newColor = Random.Range(0, 5);
        if (newColor != currentVal)
        {
            GameObject.Find("Board").transform.GetChild(no).GetComponent<Image>().color = ButtonColors[newColor];
        }
        else
        {
            UniqueColor(no);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // The timer is frozen before the first tap, while paused, and after game over.
        if (timer > 0 && gameStart && pause == false && gameOver == false)
        {
            timer = timer - Time.deltaTime;
            GameObject.Find("UI/Timer/Text").GetComponent<Text>().text = timer.ToString("00.0");
            GameObject.Find("UI/Score/Text").GetComponent<Text>().text = "" + tap;

            if (found <= 0)
            {
                GameObject.Find("ClearSounds").GetComponent<ClickSound>().Audioplay();
                Controller();
                // For example, clearing the board with 3.2 s left deals a new board and leaves 5.2
                // s.
                timer = timer + 2;
            }
        }

        // Setting gameOver before GameOverMethod means later frames skip this block.
        if (timer < 0 && gameOver == false)
        {
            GameObject.Find("GameOverSounds").GetComponent<ClickSound>().Audioplay();
            gameOver = true;
            GameOverMethod ();
        }

        // Escape returns home from the pause or game-over state; otherwise the next check pauses.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            if (pause || gameOver)
            {
                HomeButton ();
            }
        }

        if (Input.GetKeyDown (KeyCode.Escape) && pause == false && gameOver == false)
        {
            PauseButton ();
        }
    }

    public void GameOverMethod()
    {
        this.GameOverScreen.SetActive(true);

        // A missing BestScore reads as 0, so any positive first score is saved.
        if (tap > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", tap);
        }

        GameObject.Find("GameOver/bg/box/score").GetComponent<Text>().text = "" + tap;
        GameObject.Find("GameOver/bg/box/best").GetComponent<Text>().text = "" + PlayerPrefs.GetInt("BestScore");

        if (GameObject.Find("FullAds"))
        {
            GameObject.Find("FullAds").GetComponent<FullAds> ().ShowAds ();
        }
    }

    public void HomeButton()
    {
        Resources.UnloadUnusedAssets();
        // timeScale survives scene loads, and pausing sets it to 0, so it is reset here.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void RestartButton()
    {
        Resources.UnloadUnusedAssets();
        // Home reads this flag on load and opens the game panel directly.
        PlayerPrefs.SetInt("Restart", 1);
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void PauseButton()
    {
        this.PauseScreen.SetActive(true);

        pause = true;
        Resources.UnloadUnusedAssets();
        Time.timeScale = 0;
    }

    public void ResumeButton()
    {
        Time.timeScale = 1;
        pause = false;
        this.PauseScreen.SetActive(false);
    }
}
