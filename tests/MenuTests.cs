/*
 * Covers the front end: the splash and the two loading scenes with their timings, the main menu
 * panels, exit and escape handling, the new-game reset, the sound setting, rating and outside
 * links, remove-ads and coin-pack purchases through Billing, the rewarded video flag and tapping
 * characters. Links are checked as "url:" lines in the trace. Payments fail until
 * Billing.AnswerPaid(true) is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Both constants are whole trace lines, so Contains and Count match them exactly.
    /// </summary>
    const string StoreLink = "url: market://details?id=com.samplestudio.city";
    const string DeveloperLink = "url: https://play.google.com/store/apps/developer?id=Sample+Studio";

    [Fact]
    public void SplashGivesWayToTheMenuAfterThreeSeconds()
    {
        Load("Splash");
        // At 2.9 seconds the splash is still up, and by 3.1 seconds the menu has loaded.
        Wait(2.9f);
        Assert.Equal("Splash", Scene);
        Wait(0.2f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void HomeLoadingFillsItsBarThenLoadsTheMenu()
    {
        Load("GamePlay");
        Click(Get<Hudscript>().onMenuPressed);
        Wait(0.2f);
        // The home loading bar must have reached a 0.9 fill before the menu loads.
        Assert.Contains("fill: loadingBar = 0.9", trace);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LoadingSceneSwitchesToItsSceneAfterItsTime()
    {
        Load("LoadingScene");
        Wait(1.9f);
        Assert.Equal("LoadingScene", Scene);
        Wait(0.2f);
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        Load("MainMenu");
        MainMenuScript menu = Get<MainMenuScript>();
        Click(menu.btn_help);
        Assert.True(Shown("helpScreen"));
        Assert.False(Shown("MainMenu"));
        Click(menu.help_Back);
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("helpScreen"));
        Click(menu.StoreClick);
        Assert.True(Shown("Store"));
        // Back from the store lands on item selection, not on the main menu panel.
        Click(menu.BackFromStore);
        Assert.False(Shown("Store"));
        Assert.True(Shown("ItemSelection"));
        Click(menu.Language);
        Assert.True(Shown("language"));
        // Play hides the main canvas and brings up the player selection canvas, the player models
        // and their camera.
        Click(menu.btn_Play);
        Assert.False(Shown("mainCanvas"));
        Assert.True(Shown("PlayerselectionCanvas") && Shown("Players") && Shown("PlayerSelectionCam"));
    }

    [Fact]
    public void ExitAsksThenNoClosesAndYesQuits()
    {
        Load("MainMenu");
        MainMenuScript menu = Get<MainMenuScript>();
        Click(menu.btn_Exit);
        Assert.True(Shown("exit_Panel"));
        Click(menu.btn_Exit_No);
        Assert.False(Shown("exit_Panel"));
        Assert.False(Engine.QuitRequested);
        Click(menu.btn_Exit_Yes);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeAsksToRateUntilRatedThenToExit()
    {
        Load("MainMenu");
        // Escape asks for a rating first as long as RateUs is 0; once it is 1, escape asks to exit
        // instead.
        Engine.Key(KeyCode.Escape);
        Assert.True(Shown("rate_Us_Panel"));
        Assert.False(Shown("exit_Panel"));
        Click(Get<MainMenuScript>().btn_rate_no);
        Assert.False(Shown("rate_Us_Panel"));
        Preferences.Instance.RateUs = 1;
        Engine.Key(KeyCode.Escape);
        Assert.True(Shown("exit_Panel"));
        Assert.False(Shown("rate_Us_Panel"));
    }

    [Fact]
    public void NewGameYesClearsProgressForGoodAndNoCloses()
    {
        Preferences.Instance.Coins = 500;
        Preferences.Instance.LevelUnlock = 6;
        Load("MainMenu");
        MainMenuScript menu = Get<MainMenuScript>();
        Assert.Equal("500", menu.TotalCoins.text);
        Click(menu.OnNewGamePressed);
        // No closes the panel and leaves the coins as they were.
        Click(menu.NewGameNo);
        Assert.False(Shown("newGamePanel"));
        Assert.Equal(500, Preferences.Instance.Coins);

        Click(menu.OnNewGamePressed);
        Click(menu.NewGameYes);
        Preferences.Instance.RateUs = 0;
        // Reading PlayerPrefs directly shows that the reset was written to storage: coins 0 and
        // the unlock back to level 1.
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock"));
        Assert.True(Shown("Players"));
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void SoundSettingIsSavedShownAndKeptByGameplay(bool on, int volume)
    {
        Load("MainMenu");
        MainMenuScript menu = Get<MainMenuScript>();
        // The opposite button is pressed first, so the second click is a real change in both
        // cases.
        Click(on ? menu.SoundOFF : menu.SoundON);
        Click(on ? menu.SoundON : menu.SoundOFF);
        // The stored value is inverted: 0 means sound on and 1 means off.
        Assert.Equal(on ? 0 : 1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(volume, AudioListener.volume);
        Assert.Equal(on, Shown("SoundONobj"));
        Assert.Equal(!on, Shown("SoundOffobj"));

        Preferences.Instance.Itemselected = 1;
        // The listener volume is set to the wrong value, so the assertion below shows that loading
        // the level restores the saved setting.
        AudioListener.volume = 1 - volume;
        Load("LevelBased");
        Assert.Equal(volume, AudioListener.volume);
        GameManager game = Get<GameManager>();
        Click(game.btn_pause);
        // Pausing mutes the game, and resuming restores the saved volume instead of always 1.
        Assert.Equal(0, AudioListener.volume);
        Click(game.btn_resume);
        Assert.Equal(volume, AudioListener.volume);
        Load("MainMenu");
        Assert.Equal(on, Shown("SoundONobj"));
        Assert.Equal(!on, Shown("SoundOffobj"));
    }

    [Fact]
    public void RateUsOnlineSavesAndOpensTheStoreLink()
    {
        Load("MainMenu");
        Click(Get<MainMenuScript>().btn_Rate_Us);
        Assert.Equal(1, Preferences.Instance.RateUs);
        Assert.Contains(StoreLink, trace);
    }

    [Fact]
    public void OfflineRateUsAndFreeGamesShowTheMessageForTwoSeconds()
    {
        Load("MainMenu");
        // With no connection, neither button opens a link, rating is not recorded and the message
        // hides after two seconds.
        Application.internetReachability = NetworkReachability.NotReachable;
        MainMenuScript menu = Get<MainMenuScript>();
        Click(menu.btn_Rate_Us);
        Click(menu.get_Free_Games);
        Assert.True(Shown("NoInternetConnect"));
        Wait(2f);
        Assert.False(Shown("NoInternetConnect"));
        Assert.Equal(0, Preferences.Instance.RateUs);
        Assert.DoesNotContain(trace, l => l.StartsWith("url:"));
    }

    [Fact]
    public void RatePromptYesSavesAndLinksOthersOpenTheirLinks()
    {
        Load("MainMenu");
        MainMenuScript menu = Get<MainMenuScript>();
        Click(menu.btn_rate_yes);
        Assert.Equal(1, Preferences.Instance.RateUs);
        Assert.Contains(StoreLink, trace);
        Click(menu.btn_More_Fun);
        Click(menu.privacyPolicy);
        Click(menu.get_Free_Games);
        // More fun and free games both open the developer page, so that line appears twice, while
        // the privacy policy opens a document link.
        Assert.Equal(2, Count(DeveloperLink));
        Assert.Contains(trace, l => l.StartsWith("url: https://docs.google.com/document/"));
    }

    [Fact]
    public void RemoveAdsChangesNothingUnpaidAndHidesTheButtonOncePaid()
    {
        Load("MainMenu");
        // The purchase is unpaid, so neither the preference nor the stored status changes.
        Click(Get<MainMenuScript>().btn_Remove_Ads);
        Assert.Equal(0, Preferences.Instance.AdsRemoved);
        Assert.Equal(0, GameData.GetRemoveAdsStatus());

        Billing.AnswerPaid(true);
        Click(Get<MainMenuScript>().btn_Remove_Ads);
        Assert.Equal(1, Preferences.Instance.AdsRemoved);
        Assert.Equal(1, GameData.GetRemoveAdsStatus());
        // After a paid purchase the button stays visible until the menu is loaded again.
        Assert.True(Shown("BtnRemoveAds"));
        Load("MainMenu");
        Assert.False(Shown("BtnRemoveAds"));
    }

    [Theory]
    [InlineData(1, 500)]
    [InlineData(2, 1000)]
    [InlineData(3, 2000)]
    public void CoinPackAddsItsCoinsOnlyWhenPaid(int pack, int coins)
    {
        Load("MainMenu");
        // The handler is bound by name ("CoinPack1click" and so on) as a parameterless void method
        // on the scene's StoreHandler. CreateDelegate throws if no such method exists.
        Action buy = (Action)Delegate.CreateDelegate(typeof(Action), Get<StoreHandler>(), "CoinPack" + pack + "click");
        Click(buy);
        Assert.Equal(0, Preferences.Instance.Coins);
        // The static pack flag, read with a null target, is set by the unpaid attempt, while the
        // coins stay 0.
        Assert.True((bool)typeof(StoreHandler).GetField("pack" + pack).GetValue(null));
        Billing.AnswerPaid(true);
        Click(buy);
        // Paid packs 1, 2 and 3 add 500, 1000 and 2000 coins.
        Assert.Equal(coins, Preferences.Instance.Coins);
    }

    [Fact]
    public void WatchVideoSetsTheRewardFlag()
    {
        Load("MainMenu");
        Click(Get<StoreHandler>().WatchVideoToget50Clikc);
        Assert.True(StoreHandler.get50Coin);
    }

    [Fact]
    public void TappedCharacterActsThenShowsItsPriceOrSelectAndLaterTapsWaitTwoSeconds()
    {
        // Marking one character as purchased lets the test check both the buy view and the select
        // view.
        GameData.SetFranklinPurchaseStatus(1);
        Load("MainMenu");
        Click(Get<MainMenuScript>().btn_Play);
        // The tap at x = 200 picks Trevor: he plays Action while Micheal turns Back, and a second
        // later his price and buy button show.
        Engine.Tap(200, 0);
        Assert.Contains("anim: Trevor trigger Action", trace);
        Assert.Contains("anim: Micheal trigger Back", trace);
        Wait(1f);
        Assert.True(Shown("TrevorBuyBtn") && Shown("CharacterPriceBG"));
        Assert.Equal("$2500", Obj("CharacterPrice").GetComponent<Text>().text);
        // This tap comes one second after the last one and is ignored, because taps are accepted
        // only two seconds apart.
        Engine.Tap(300, 0);
        Assert.DoesNotContain("anim: Franklin trigger Action", trace);

        Wait(1f);
        Engine.Tap(300, 0);
        Assert.Contains("anim: Franklin trigger Action", trace);
        Wait(1f);
        // A purchased character shows the select button and the purchased label instead of a
        // price.
        Assert.True(Shown("SelectFranklinBtn") && Shown("PurchasedText"));
        Assert.False(Shown("TrevorBuyBtn") || Shown("CharacterPriceBG"));
    }
}
