/*
 * Builds the level grid from saved progress and starts the chosen level. Start opens buttons up to
 * Preferences.LevelUnlock unless UnlockedAll is set. The static changeOccour flag, raised by
 * ItemSelectionMain.BtnUnlockAll, makes Update open all of them. BtnLevels and BtnLocked are
 * paired by index, and BtnLocked must be at least as long as BtnLevels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Attached with LevelSelectionMain script on LevelSelectionScene.
/// This script handle the button click behaviour in level selction scene.
/// </summary>

public class LevelSelection : MonoBehaviour
{
    [Header("Audio")]
    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;
    [Header("Panels")]    
    public GameObject pleaseWaitPannel;
    public GameObject GameTypePannel;
    public GameObject levelSelectionPannel;
    public GameObject MessagePannel;
    [Header("Levels Button")]
    public GameObject[] BtnLevels;
    [Header("Locked Buttons")]
    public GameObject[] BtnLocked;
    [Header("Video Buttons To Skip")]
    public GameObject[] BtnVideo;
    [Header("Name Of Scenes To Play")]
    public string LevelBasedScene;
    int VideoPosition;
    /// <summary>
    /// Static, so it keeps its value across scene loads for the rest of the run.
    /// </summary>
    public static bool changeOccour = false;

	// Use this for initialization
	void Start()
	{
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        pleaseWaitPannel.SetActive(false);
        if (Preferences.Instance.UnlockedAll != 1)
        {
            for(int i = 0; i < BtnLevels.Length; i++){
                // Levels up to the unlocked one are open. With LevelUnlock 3, buttons 0 to 2 are
                // interactable and the rest locked.
                if(i <= Preferences.Instance.LevelUnlock-1){
                    BtnLevels[i].GetComponent<Button>().interactable = true;
                    BtnLocked[i].SetActive(false);
                    VideoPosition = i+1;
                }
                else{
                    BtnLevels[i].GetComponent<Button>().interactable = false;
                    BtnLocked[i].SetActive(true);
                }
            }
        }
    }

    void Update()
    {
        // Reopens all buttons on every frame for as long as the flag stays true.
        if(changeOccour){
            UnlockedLevels();
        }
    }

    public void btn_back()
    {
        PlaySound();
        GameTypePannel.SetActive(true);
        levelSelectionPannel.SetActive(false);
    }

    public void SelectLevelPress(int levelNum)
    {
        PlaySound();
        pleaseWaitPannel.SetActive(true);
        // Level is 1-based. levelManager activates Levels[Level - 1] in the loaded scene.
        Preferences.Instance.Level = levelNum;        
        SceneManager.LoadScene(LevelBasedScene);
    }
   public void btnLocked(){
        MessagePannel.SetActive(true);
        // The locked-level message hides itself after two seconds.
        StartCoroutine(wait());
    }
    public void VideoWatched(int Num){
        // Num is 1-based: VideoWatched(4) opens button index 3 and sets LevelUnlock to exactly 4,
        // not to the larger of the old and new values.
        BtnLevels[Num-1].SetActive(true);
        BtnLevels[Num-1].GetComponent<Button>().interactable = true;
        Preferences.Instance.LevelUnlock = Num;
        BtnLocked[Num-1].SetActive(false);
        Debug.Log("Watching Video");
    }
    public void UnlockedLevels(){
        for (int i = 0; i < BtnLevels.Length; i++)
        {
            BtnLevels[i].SetActive(true);
            BtnLevels[i].GetComponent<Button>().interactable = true;
            BtnLocked[i].SetActive(false);
        }
    }
    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        MessagePannel.SetActive(false);
    }
}
