/*
 * Runs the main menu canvas: sound toggle, rate and exit prompts, help, store and item panels, and
 * the hand-off to player selection. Start applies the saved sound choice and hides the rate and
 * remove-ads buttons once those are done. It also looks up the MyIAPManager used for purchases.
 * Flags such as RateUs and AdsRemoved come from Preferences. The sound choice is the separate
 * "Sound" PlayerPrefs key, written by SoundON and SoundOFF and read again by GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Attached with MainMenuScript on MainMenuScene.
/// This script handle the button behaviour of main menu canvas.
/// </summary>


public class MainMenuScript : MonoBehaviour
{
    [Header("Audio Clip")]
    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;
    [Header("Panels To Hide")]
    public GameObject helpScreen;
    public GameObject MainMenu;
    public GameObject exit_Panel;
    public GameObject rate_Us_Panel;
    public GameObject GameType;
    public GameObject ItemSelection;
    public GameObject LevelSelection;
    public GameObject NoInternetConnect;
    [Header("Buttons to Hide")]
    public GameObject BtnRateUs;
    public GameObject BtnRemoveAds;
    [Header("Texts")]
    public Text TotalCoins;
    public GameObject language;
    public GameObject Store;
    public GameObject SoundONobj;
    public GameObject SoundOffobj;
    MyIAPManager iap;
    public GameObject mainCanvas;
    public GameObject PlayerSelectionCam;
    public GameObject PlayerselectionCanvas;
    public GameObject Players;
    public GameObject newGamePanel;

    // Use this for initialization
    void Start()
    {
        if(PlayerPrefs.GetInt("Sound",0) == 0)
        {
            AudioListener.volume = 1;
            SoundONobj.SetActive(true);
            SoundOffobj.SetActive(false);
        }
        else
        {
            AudioListener.volume = 0;
            SoundONobj.SetActive(false);
            SoundOffobj.SetActive(true);
        }
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        TotalCoins.text = Preferences.Instance.Coins.ToString();
        if(Preferences.Instance.RateUs == 1)
        {
            BtnRateUs.SetActive(false);
        }
        if(Preferences.Instance.AdsRemoved == 1)
        {
            BtnRemoveAds.SetActive(false);
        }
        // Restores normal time in case the player came back from a paused or finished game scene,
        // since time scale outlasts scene loads.
        Time.timeScale = 1;
        // Keeps the device screen from dimming or sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Looked up once here, and btn_Remove_Ads relies on the result.
        iap = FindObjectOfType<MyIAPManager>();
    }
    
    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as Escape. Players who have rated get the exit
        // prompt, and others are shown the rate prompt instead.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape");
            if (Preferences.Instance.RateUs == 1)
            {
                exit_Panel.SetActive(true);
            }
            else
            {
                rate_Us_Panel.SetActive(true);
            }
            
        }
    }

    public void btn_Play()
    {
        PlaySound();
        // Swaps the menu canvas for the player selection camera, canvas and models. It also closes
        // the new-game prompt, because NewGameYes reaches here while that prompt is still open.
        mainCanvas.SetActive(false);
        PlayerSelectionCam.SetActive(true);
        PlayerselectionCanvas.SetActive(true);
        Players.SetActive(true);
        newGamePanel.SetActive(false);
    }
    public void Language(){
        language.SetActive(true);
    }

    public void btn_help()
    {
        PlaySound();
        MainMenu.SetActive(false);
        helpScreen.SetActive(true);
    }

    public void help_Back()
    {
        PlaySound();
        MainMenu.SetActive(true);
        helpScreen.SetActive(false);
    }

    public void btn_More_Fun()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        PlaySound();
    }
    public void privacyPolicy(){
        Application.OpenURL("https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit?usp=sharing");
        PlaySound();
    }
    public void btn_Remove_Ads()
    {
        PlaySound();
        // Buys the product at index 0 of the manager's purchase list. StoreHandler uses indices 1
        // to 3 for coin packs.
        iap.BuyProductID(MyIAPManager.purchaseIDController[0].purchaseID,0);
    }
    public void OnNewGamePressed()
    {
        PlaySound();       
        newGamePanel.SetActive(true);
    }
    public void NewGameYes()
    {
        // Clears every stored key, sound setting included, and reloads the Preferences singleton
        // with the defaults.
        Preferences.Instance.Reset();
        btn_Play();
    }
    public void NewGameNo()
    {
        newGamePanel.SetActive(false);
    }

    public void btn_Rate_Us()
    {
        // Reachability only shows that some network is available, not that the store can actually
        // be reached.
        if (Preferences.Instance.CheckInternetConnectivity())
        {
            Debug.Log("In Rate Us");
            // Marked as rated before the store opens, so later Escape presses show the exit panel
            // and GameManager skips its rate prompt.
            Preferences.Instance.RateUs = 1;
            // The market scheme opens this app's page in the store app, found through the app's
            // own identifier.
            Application.OpenURL("market://details?id=" + Application.identifier);
        }
        else
        {
            NoInternetConnect.SetActive(true);
            // The no-connection notice hides itself after two seconds.
            StartCoroutine(waitInternet());
        }
        PlaySound();
    }

    public void btn_rate_yes()
    {
        PlaySound();
        Preferences.Instance.RateUs = 1;
        // Unlike btn_Rate_Us, this path opens the store without checking reachability.
        Application.OpenURL("market://details?id=" + Application.identifier);
        Debug.Log("In Rate Us");
    }

    public void btn_rate_no()
    {
        PlaySound();
        rate_Us_Panel.SetActive(false);
    }

    public void btn_Exit()
    {
        PlaySound();
        exit_Panel.SetActive(true);
    }

    public void btn_Exit_Yes()
    {
        PlaySound();
        Debug.Log("Exit");
        Application.Quit();
    }

    public void btn_Exit_No()
    {
        PlaySound();
        exit_Panel.SetActive(false);
    }


    public void get_Free_Games()
    {
        if(Preferences.Instance.CheckInternetConnectivity())
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }
        else
        {
            NoInternetConnect.SetActive(true);
            StartCoroutine(waitInternet());
        }
        PlaySound();
    }

    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }

    IEnumerator waitInternet()
    {
        yield return new WaitForSeconds(2f);
        NoInternetConnect.SetActive(false);
    }

    public void BackFromStore(){
        ItemSelection.SetActive(true);
        Store.SetActive(false);
    }
    public void StoreClick(){
        ItemSelection.SetActive(false);
        Store.SetActive(true);
    }
    public void SoundON(){
       // 0 means on, the convention GameManager.Start and btn_resume read back.
       PlayerPrefs.SetInt("Sound",0);
       AudioListener.volume = 1;
       SoundONobj.SetActive(true);
       SoundOffobj.SetActive(false);
       
    }
    public void SoundOFF(){
        PlayerPrefs.SetInt("Sound",1);
        AudioListener.volume = 0;
        SoundONobj.SetActive(false);
        SoundOffobj.SetActive(true);
    }
}
