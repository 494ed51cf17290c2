/*
 * Drives the game-type panel reached from item selection. It routes back to item selection, into
 * the challenge level list, or straight into the free-mode scene. Free mode is gated behind a flag
 * stored in Preferences.FreeModeVideo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameTypeMain : MonoBehaviour
{
    [Header("Panels")]
    public GameObject ItemSelectionPanel;
    public GameObject LeveSelectionPanel;
    public GameObject GameTypePanel;
    [Header("Buttons To Hide")]
    public GameObject btnFreeModeVideo;
    public GameObject btnFreeMode;
    [Header("Name Of Scenes To Play")]
    public string FreeModeScene;
    // Start is called before the first frame update
    void Start()
    {
        // A flag of 1 means free mode is already open, so only the direct play button shows.
        if(Preferences.Instance.FreeModeVideo == 1){
            btnFreeMode.SetActive(true);
            btnFreeModeVideo.SetActive(false);
        }
        else{
            btnFreeMode.SetActive(false);
            btnFreeModeVideo.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void BtnBack(){
        ItemSelectionPanel.SetActive(true);
        GameTypePanel.SetActive(false);
    }
    public void BtnFreeMode(){
        SceneManager.LoadScene(FreeModeScene);
    }
    public void BtnChallengeMode(){
        LeveSelectionPanel.SetActive(true);
        GameTypePanel.SetActive(false);
    }
    public void BtnFreeModeVideo(){
        // Setting the flag saves it, so free mode stays open on later launches.
        Preferences.Instance.FreeModeVideo = 1;
        btnFreeMode.SetActive(true);
        btnFreeModeVideo.SetActive(false);
        Debug.Log("Video Watched");
    }
}
