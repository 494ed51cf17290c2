/*
 * Keeps every saved game value in one lazily created singleton over PlayerPrefs. The private
 * constructor loads all keys once. Each property setter updates its field, then rewrites all
 * eleven keys and flushes, so any change is stored right away. Flags such as RateUs, UnlockedAll,
 * FreeModeVideo and AdsRemoved are ints read as 0 or 1.
 */
using UnityEngine;
/// <summary>
/// This is the most important script handle the  playerprefs by the singleton of this class.
/// This script hold different variables to handle the unlocking of items,levels.
/// count game data like coins and score.
/// This script contain the function which reset the game data and check if the device is connected with internet
/// </summary>

public class Preferences
{

    private static Preferences _instance;

    public int Level{
        get {return _levelSelected;}
        set {_levelSelected = value;Save();}
    }
    public int AdsRemoved{
        get {return _adsRemoved;}
        set {_adsRemoved = value;Save();}
    }
    public int Coins{
        get {return _coins;}
        set {_coins = value;Save();}
    }
    public int UnlockedAll{
        get{return _unlockedAll; }
        set{_unlockedAll = value; Save();}
    }
    public int FreeModeVideo{
        get{return _freeModeVideo; }
        set{_freeModeVideo = value; Save();}
    }
    public int LevelUnlock{
        get {return _levelUnlock;}
        set {_levelUnlock = value;Save();}
    }
    public string UnlockedItems{
        get {return _unlockedItems;}
        set {_unlockedItems = value;Save();}
    }
    public int Itemselected{
        get {return _itemselected;}
        set {_itemselected = value;Save();}
    }
    public int Score{
        get {return _score;}
        set {_score = value;Save();}
    }
    public int RateUs{
        get {return _rateUs;}
        set {_rateUs = value;Save();}
    }
    public int Control{
        get {return _control;}
        set {_control = value;Save();}
    }

    private int _score;
    private int _coins;
    private int _rateUs;
    private int _unlockedAll;
    private int _freeModeVideo;
    private int _adsRemoved;
    /// <summary>
    /// The constructor's call to Load replaces these initial values, so the defaults in Load are
    /// the ones that take effect.
    /// </summary>
    private int _levelSelected = 1;
    private int _levelUnlock = 1;
    private string _unlockedItems = "1";   
    private int _itemselected = 1;    
    private int _control = 1;
    private Preferences()
    {
         Load();
    }
    /// <summary>
    /// Created on first access, and later reads return the same object, so scripts in every scene
    /// share one state.
    /// </summary>
    public static Preferences Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new Preferences();
            }
            return _instance;
        }
    }

    private void Load()
    {
        // Defaults for a fresh install: level 1, one unlocked level, no coins, item "0" owned and
        // every flag off.
        _levelSelected = PlayerPrefs.GetInt("level", 1);
        _levelUnlock = PlayerPrefs.GetInt("levelUnlock", 1);
        _score = PlayerPrefs.GetInt("score",0);
        _rateUs = PlayerPrefs.GetInt("rateUs", 0);
        _control = PlayerPrefs.GetInt("control", 1);
        _coins = PlayerPrefs.GetInt("coins", 0);
        // Comma-separated item indices, appended to by ItemSelectionMain.BtnUnLock.
        _unlockedItems = PlayerPrefs.GetString("unlockedItems", "0");
        _itemselected = PlayerPrefs.GetInt("itemselected", 0);
        _unlockedAll = PlayerPrefs.GetInt("unlockedAll", 0);
        _freeModeVideo = PlayerPrefs.GetInt("freeModeVideo", 0);
        _adsRemoved = PlayerPrefs.GetInt("adsRemoved", 0);
    }

    private void Save()
    {
        PlayerPrefs.SetInt("level", _levelSelected);
        PlayerPrefs.SetInt("levelUnlock", _levelUnlock);
        PlayerPrefs.SetInt("score", _score);
        PlayerPrefs.SetInt("rateUs", _rateUs);
        PlayerPrefs.SetInt("control", _control);
        PlayerPrefs.SetInt("coins", _coins);
        PlayerPrefs.SetString("unlockedItems",_unlockedItems);
        PlayerPrefs.SetInt("itemselected", _itemselected);
        PlayerPrefs.SetInt("unlockedAll", _unlockedAll);
        PlayerPrefs.SetInt("freeModeVideo", _freeModeVideo);
        PlayerPrefs.SetInt("adsRemoved", _adsRemoved); 

        // Flushes on every setter call, so changing two properties means two full writes.
        PlayerPrefs.Save();
    }
   
    public void Reset()
    {
        // Deletes every PlayerPrefs key, not only the ones this class writes.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        // Without reloading, the singleton would keep the old values and write them back on the
        // next setter call.
        Load();
    }

    public bool CheckInternetConnectivity()
    {
        // Returns false only when no network is reachable at all.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }
}
