/*
 * Shows a carousel of purchasable items, one active at a time, where the player buys, picks or
 * steps through them using coins from Preferences. itemIndex is 0-based and marks the item on
 * screen. Owned items are stored as a comma-separated list of indices in
 * Preferences.UnlockedItems, which showNewItem reads to choose between the price-and-unlock view
 * and the play view. A set UnlockedAll flag overrides that list and shows every item as owned.
 * Btnplay passes the choice to levelManager as a 1-based number.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Attached with ItemSelectionScripts on ItemSelection Scene.
/// This script is the item selection canves on which users unlock the items with coins
/// </summary>

public class ItemSelectionMain : MonoBehaviour
{
    [Header("Item To Buy")]
    public GameObject[] ItemsList;
    [Header("Price For Items")]
    public int[] PricesList;
    [Header("Panels")]
    public GameObject MainMenu;
    public GameObject GameType;
    public GameObject Itemselection;
    [Header("To DeActivate")]
    public GameObject btnUnloack;
    public GameObject btnPlay;
    public GameObject priceImg;
    public GameObject noMoney;
    public GameObject LockImage;
    public GameObject btnUnlockAll;
    /// <summary>
    /// Starts at 0, so the first element of ItemsList should be the item active when the panel
    /// opens.
    /// </summary>
    private int itemIndex;
    [Header("Texts")]
    public Text TotalCoins;
    public Text Price;
    /// <summary>
    /// Rebuilt from Preferences on each lookup, so an item bought with BtnUnLock is seen on the
    /// next lookup.
    /// </summary>
    List<string> UnlockedItemsList;
    string UnlockItems = string.Empty;
    [Header("Audio Clip")]
    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;
    [Header("Coins on Rewarded Video")]
    public int RewardedCoins = 50;
    // Start is called before the first frame update
    void Start()
    {
        TotalCoins.text = Preferences.Instance.Coins.ToString();
        srcBtnClick = gameObject.AddComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        TotalCoins.text = Preferences.Instance.Coins.ToString();
    }

    public void btnNext()
    {
        UnlockItems = Preferences.Instance.UnlockedItems;
        UnlockedItemsList = UnlockItems.Split(',').ToList();
        // Wraps around: with four items, Next from index 3 goes to 0. ItemsList must not be empty,
        // since the current index is always accessed.
        if (itemIndex < ItemsList.Length - 1)
        {
            ItemsList[itemIndex].SetActive(false);
            itemIndex++;
            ItemsList[itemIndex].SetActive(true);
        }
        else
        {
            ItemsList[itemIndex].SetActive(false);
            itemIndex = 0;
            ItemsList[itemIndex].SetActive(true);
        }
        if(Preferences.Instance.UnlockedAll == 1){
            ShowNextUnlockedItem(itemIndex);
        }
        else{
            showNewItem(itemIndex);
        }
        PlaySound();
    }
    public void btnPrev()
    {
        if (itemIndex > 0)
        {
            ItemsList[itemIndex].SetActive(false);
            itemIndex--;
            ItemsList[itemIndex].SetActive(true);
        }
        else
        {
            ItemsList[itemIndex].SetActive(false);
            // Prev from index 0 wraps to the last item.
            itemIndex = ItemsList.Length - 1;
            ItemsList[itemIndex].SetActive(true);
        }
            PlaySound();
            if(Preferences.Instance.UnlockedAll == 1){
                ShowNextUnlockedItem(itemIndex);
            }
            else{
                showNewItem(itemIndex);
            }
    }

    public void BtnMianMenu()
    {
        PlaySound();
        MainMenu.SetActive(true);
        Itemselection.SetActive(false);
    }
    public void Btnplay()
    {
        PlaySound();
        Itemselection.SetActive(false);
        GameType.SetActive(true);
        // Stored 1-based because levelManager activates Players[Itemselected - 1]. Index 2 here
        // therefore selects the third player.
        Preferences.Instance.Itemselected = itemIndex + 1;
        Debug.Log("Item Selected" + Preferences.Instance.Itemselected);
    }
    public void BtnUnlockAll(){
        Preferences.Instance.UnlockedAll = 1;
        Debug.Log("All Level Unlocked");
        priceImg.SetActive(false);
        btnUnloack.SetActive(false);
        LockImage.SetActive(false);
        btnPlay.SetActive(true);
        // This static flag is polled by LevelSelection.Update every frame and makes it open every
        // level button as well.
        LevelSelection.changeOccour = true;
        btnUnlockAll.SetActive(false);
        PlaySound();
    }
    public void BtnUnLock()
    {
        // PricesList is read by the same index as ItemsList, so it must be at least as long and
        // line up item for item.
        if (Preferences.Instance.Coins >= PricesList[itemIndex])
        {
            Preferences.Instance.Coins -= PricesList[itemIndex];
            // Appends the index as text. With the stored default "0", buying item 2 gives "0,2".
            // The coin deduction above and this line each trigger their own save.
            Preferences.Instance.UnlockedItems+=","+ itemIndex;
            priceImg.SetActive(false);
            btnUnloack.SetActive(false);
            LockImage.SetActive(false);
            btnPlay.SetActive(true);
        }
        else
        {
            // The out-of-money notice hides itself after two seconds through wait().
            noMoney.SetActive(true);
            StartCoroutine(wait());
        }
        TotalCoins.text = Preferences.Instance.Coins.ToString();
        PlaySound();
    }
    public void BtnRewardedVideo(){
        // Coins are added straight away on the button press.
        Preferences.Instance.Coins += RewardedCoins;
        TotalCoins.text = Preferences.Instance.Coins.ToString();
        PlaySound();
    }
    void showNewItem(int i){
        UnlockItems = Preferences.Instance.UnlockedItems;
        UnlockedItemsList = UnlockItems.Split(',').ToList();
        bool check = false;
        for(var j = 0; j < UnlockedItemsList.Count; j++){
            // Matching is by exact string, so index 1 matches the entry "1" but not "10" in
            // "0,10".
            if(i.ToString() == UnlockedItemsList[j]){
                check = true;
                priceImg.SetActive(false);
                btnUnloack.SetActive(false);
                LockImage.SetActive(false);
                btnPlay.SetActive(true);
                return;
            }
        }
        if(!check){
            priceImg.SetActive(true);
            Price.text = PricesList[i].ToString();
            btnPlay.SetActive(false);
            btnUnloack.SetActive(true);
            LockImage.SetActive(true);
        }
    }
    /// <summary>
    /// Ignores its argument and always shows the owned state, because everything counts as
    /// unlocked.
    /// </summary>
    void ShowNextUnlockedItem(int i){
        priceImg.SetActive(false);
        btnUnloack.SetActive(false);
        btnPlay.SetActive(true);
        LockImage.SetActive(false);
    }
    IEnumerator wait(){
        yield return new WaitForSeconds(2f);
        noMoney.SetActive(false);
    }
    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }
}
