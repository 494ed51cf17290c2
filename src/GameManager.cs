/*
 * Runs the gameplay scene's panels, pause state and end-of-level flow, reading and writing
 * progress through Preferences. Start restores normal time and the saved sound choice, and the
 * pause and resume buttons toggle Time.timeScale and volume. Other scripts call GameOverFunc or
 * levelComplete, and each starts a coroutine that waits half a second, shows a panel and freezes
 * time. btn_Next raises Preferences.Level and reloads the scene, and levelManager then activates
 * the new level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This script holds the panels of the game play scene.
/// It handles pause and resume, the rate us prompt, level completion and game over.
/// </summary>
public class GameManager : MonoBehaviour
{
    
    [Header("Panels To Hide")]
    public GameObject LevelComplete;
    public GameObject GameOver;
    public GameObject pausePanel;
    public GameObject nextButton;
    public GameObject RateUsPanel;
    public GameObject GamePlayPanel;
    [Header("Total Num of Levels")]
    public int totalLevels;
    public Text TotalCoins;
    // Use this for initialization
    void Start()
    {
        // Time scale is global and outlasts scene loads, so this undoes the 0 left by pause, game
        // over or level complete when the scene is reloaded for a replay or the next level.
        Time.timeScale = 1;
        // A "Sound" value of 0 means on and 1 means off, the same key that MainMenuScript.SoundON
        // and SoundOFF write. A missing key counts as on.
        if(PlayerPrefs.GetInt("Sound",0) == 0)
        {
            AudioListener.volume = 1;
            print("on");
        }
        else
        {
            AudioListener.volume = 0;
            print("off");
        }
        AudioListener.pause = false;
    }

    void Update()
    {
        TotalCoins.text = Preferences.Instance.Coins.ToString();
    }
    public void btn_Next()
    {
        Preferences.Instance.Level++;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void btn_MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void btn_Replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void btn_pause()
    {
        Time.timeScale = 0;
        // Pausing mutes through volume rather than AudioListener.pause, so btn_resume has to read
        // the saved sound choice again to restore it.
        AudioListener.volume = 0;
        pausePanel.SetActive(true);
        GamePlayPanel.SetActive(false);
    }
    public void btn_resume()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
        pausePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
    }


    public void btn_Rate()
    {
        RateUsPanel.SetActive(false);
        LevelComplete.SetActive(true);
        // Saving RateUs as 1 stops waitlevelComplete from showing the rate prompt on later
        // completions.
        Preferences.Instance.RateUs = 1;
    }
    public void btnRateLatter()
    {
        RateUsPanel.SetActive(false);
        LevelComplete.SetActive(true);
    }

    public void GameOverFunc()
    {        
        StartCoroutine(waitGameOver());
    }
    public void levelComplete()
    {
        StartCoroutine(waitlevelComplete());
    }
    
    IEnumerator waitlevelComplete()
    {
        Debug.Log("Level Complete");
        // The wait runs on scaled time, so it has to start before time is frozen. Freezing only
        // afterwards lets the last half-second of play finish.
        yield return new WaitForSeconds(0.5f);

        // Unlocks the next level only when the furthest unlocked level was cleared and more levels
        // remain. With totalLevels 10, Level 3 and LevelUnlock 3 give 4. Replaying Level 2 leaves
        // it at 3, and Level 10 with LevelUnlock 10 stays at 10.
        if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.LevelUnlock < totalLevels)
        {
            Preferences.Instance.LevelUnlock++;
        }
        Time.timeScale = 0;
        if (Preferences.Instance.RateUs == 0)
        {
            RateUsPanel.SetActive(true);
        }
        else
        {
            LevelComplete.SetActive(true);
        }
        GamePlayPanel.SetActive(false);
        // On the last level there is nothing to move on to, so the next button is hidden.
        if (Preferences.Instance.Level >= totalLevels)
        {
            nextButton.SetActive(false);
        }
    }

    IEnumerator waitGameOver()
    {
        yield return new WaitForSeconds(0.5f);
        
        GameOver.SetActive(true);
        GamePlayPanel.SetActive(false);
        Time.timeScale = 0;
    }
}
