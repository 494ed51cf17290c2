/*
 * Exercises item selection, game type, level selection, the promo icon, fetching the rating flag,
 * the typewriter text and the turning showroom in the main menu. The promo and rating tests feed
 * local files to the code through PlayerPrefs URLs or the RATING_URL environment variable. The
 * rating test also uses a port with nothing listening, to check behaviour when the server is
 * unreachable.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Play
{
    [Fact]
    public void ItemsWrapBothWaysAndALockedOneShowsItsPrice()
    {
        Load("MainMenu");
        ItemSelectionMain items = Get<ItemSelectionMain>();
        // From item 0, Prev wraps to the last item, index 3, which is locked, priced at 300 and
        // offers unlock instead of play.
        Click(items.btnPrev);
        Assert.True(Shown("ItemsList[3]"));
        Assert.False(Shown("ItemsList[0]"));
        Assert.Equal("300", Obj("Price").GetComponent<Text>().text);
        Assert.True(Shown("priceImg") && Shown("LockImage") && Shown("btnUnloack"));
        Assert.False(Shown("btnPlay"));
        // Next from index 3 wraps back to 0, which is unlocked from the start.
        Click(items.btnNext);
        Assert.True(Shown("ItemsList[0]") && Shown("btnPlay"));
        Assert.False(Shown("priceImg") || Shown("LockImage"));
    }

    [Fact]
    public void UnlockSpendsTheCoinsOnlyWhenThereAreEnough()
    {
        Preferences.Instance.Coins = 150;
        Load("MainMenu");
        ItemSelectionMain items = Get<ItemSelectionMain>();
        Click(items.btnNext);
        // Item 1 costs 100: 150 - 100 leaves 50, and the unlocked list becomes the comma-separated
        // "0,1".
        Click(items.BtnUnLock);
        Assert.Equal(50, Preferences.Instance.Coins);
        Assert.Equal("0,1", Preferences.Instance.UnlockedItems);
        Assert.True(Shown("btnPlay"));

        Click(items.btnNext);
        // Item 2 costs more than the 50 coins left, so nothing is spent and the no-money message
        // shows for two seconds.
        Click(items.BtnUnLock);
        Assert.Equal(50, Preferences.Instance.Coins);
        Assert.True(Shown("noMoney"));
        Wait(2f);
        Assert.False(Shown("noMoney"));
        Assert.Equal("50", items.TotalCoins.text);

        // The rewarded video adds 50: 50 + 50 = 100.
        Click(items.BtnRewardedVideo);
        Assert.Equal(100, Preferences.Instance.Coins);
    }

    [Fact]
    public void UnlockAllOpensEveryItemAndLevel()
    {
        Load("MainMenu");
        ItemSelectionMain items = Get<ItemSelectionMain>();
        Click(items.BtnUnlockAll);
        Assert.Equal(1, Preferences.Instance.UnlockedAll);
        // For each of the ten levels, the badge must be hidden and the button clickable.
        Assert.All(Enumerable.Range(0, 10), i => Assert.False(Shown("BtnLocked[" + i + "]") || !Obj("BtnLevels[" + i + "]").GetComponent<Button>().interactable));
        Click(items.btnNext);
        Click(items.btnNext);
        Assert.True(Shown("btnPlay"));
        Assert.False(Shown("LockImage"));

        Load("MainMenu");
        // Loading the menu again shows that unlocking all was saved and is not only on screen.
        Assert.All(Enumerable.Range(0, 10), i => Assert.True(Obj("BtnLevels[" + i + "]").GetComponent<Button>().interactable));
    }

    [Fact]
    public void PlaySavesTheItemAndOpensGameTypeAndBackGoesToTheMenu()
    {
        Load("MainMenu");
        ItemSelectionMain items = Get<ItemSelectionMain>();
        // Four presses of Prev wrap through all four items back to index 0, which is stored
        // one-based as Itemselected 1.
        Click(items.btnPrev);
        Click(items.btnPrev);
        Click(items.btnPrev);
        Click(items.btnPrev);
        Click(items.Btnplay);
        Assert.Equal(1, Preferences.Instance.Itemselected);
        Assert.True(Shown("GameType"));
        Assert.False(Shown("ItemSelection"));
        Click(items.BtnMianMenu);
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void GameTypeOpensChallengeOrFreeModeAndTheVideoOpensFreeModeForGood()
    {
        Load("MainMenu");
        GameTypeMain type = Get<GameTypeMain>();
        // Free mode starts locked behind a video, and watching it opens the mode for later loads
        // too.
        Assert.True(Shown("btnFreeModeVideo"));
        Assert.False(Shown("btnFreeMode"));
        Click(type.BtnChallengeMode);
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("GameType"));
        Click(type.BtnBack);
        Assert.True(Shown("ItemSelection"));
        Click(type.BtnFreeModeVideo);
        Assert.True(Shown("btnFreeMode"));

        Load("MainMenu");
        Assert.True(Shown("btnFreeMode"));
        Assert.False(Shown("btnFreeModeVideo"));
        Click(Get<GameTypeMain>().BtnFreeMode);
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void LevelsUpToTheUnlockedOneAreOpenAndPickingOneLoadsIt()
    {
        Preferences.Instance.LevelUnlock = 3;
        Preferences.Instance.Level = 1;
        Load("MainMenu");
        for (int i = 0; i < 10; i++)
        {
            // With LevelUnlock 3, buttons 0 to 2 are clickable and 3 to 9 show the lock badge.
            Assert.Equal(i < 3, Obj("BtnLevels[" + i + "]").GetComponent<Button>().interactable);
            Assert.Equal(i >= 3, Shown("BtnLocked[" + i + "]"));
        }
        // The argument is stored as the level number, and the level-based scene loads.
        Click(() => Get<LevelSelection>().SelectLevelPress(2));
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Equal("LevelBased", Scene);
    }

    [Fact]
    public void LockedMessageHidesAfterTwoSecondsAndAWatchedVideoUnlocksItsLevel()
    {
        Load("MainMenu");
        LevelSelection levels = Get<LevelSelection>();
        Click(levels.btnLocked);
        Assert.True(Shown("MessagePannel"));
        // The locked message is still up at 1.9 seconds and gone by 2.1.
        Wait(1.9f);
        Assert.True(Shown("MessagePannel"));
        Wait(0.2f);
        Assert.False(Shown("MessagePannel"));

        // Passing 4 raises LevelUnlock to 4, which opens the button at index 3.
        Click(() => levels.VideoWatched(4));
        Assert.Equal(4, Preferences.Instance.LevelUnlock);
        Assert.False(Shown("BtnLocked[3]"));
        Assert.True(Obj("BtnLevels[3]").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData("YES", 0, true)]
    [InlineData("NO", 0, false)]
    [InlineData("YES", 1, false)]
    public void PromoIconShowsOnlyWhenAllowedAndAdsAreOn(string allowed, int adsRemoved, bool shown)
    {
        PlayerPrefs.SetString("CanshowCustomPopup", allowed);
        PlayerPrefs.SetInt("RemoveAds", adsRemoved);
        Load("MainMenu");
        Assert.Equal(shown, Shown("MoreGames"));
    }

    [Theory]
    [InlineData(false, "https://games.example/next", "sprite: MoreGames = 64x32")]
    [InlineData(true, "https://games.example/seventh", "sprite: MoreGames = 48x48")]
    public void PromoIconShowsTheNextGamesPictureAndOpensItsLink(bool linksToThisApp, string link, string picture)
    {
        PlayerPrefs.SetString("CanshowCustomPopup", "YES");
        // Slots 1 to 6 share one link and one 64x32 picture. When that link is this app's own id,
        // those slots are passed over and slot 7 with its 48x48 picture is used.
        for (int n = 1; n <= 6; n++)
        {
            PlayerPrefs.SetString("Game" + n + "Url", linksToThisApp ? AdsIds.appId : link);
            PlayerPrefs.SetString("Image" + n + "Url", Png(64, 32));
        }
        PlayerPrefs.SetString("Game7Url", "https://games.example/seventh");
        PlayerPrefs.SetString("Image7Url", Png(48, 48));
        Load("MainMenu");
        Wait(0.1f);
        // The size in the trace comes from the PNG header, so it tells which slot's picture was
        // loaded.
        Assert.Contains(picture, trace);
        Sprite first = Obj("MoreGames").GetComponent<Image>().overrideSprite;
        Wait(15f);
        Assert.True(first == null && first.texture == null);
        // Clicking the icon opens the chosen slot's link, and the cross hides the icon.
        Click(Get<MoreGamesForMenu>().ImageClicked);
        Assert.Contains("url: " + link, trace);
        Click(Get<MoreGamesForMenu>().Cross);
        Assert.False(Shown("MoreGames"));
    }

    [Fact]
    public void RatingStoresTheServersCanRateAndKeepsItWhenUnreachable()
    {
        string file = Path.Combine(Path.GetTempPath(), "rating-" + Guid.NewGuid() + ".plist");
        File.WriteAllText(file, "<plist><dict><key>Version</key><integer>3</integer><key>CanRate</key><string>NO</string></dict></plist>");
        try
        {
            // The file URL serves a stored plist whose CanRate string is "NO", and that value is
            // copied into PlayerPrefs.
            Environment.SetEnvironmentVariable("RATING_URL", new Uri(file).AbsoluteUri);
            Load("MainMenu");
            Wait(0.1f);
            Assert.Equal("NO", PlayerPrefs.GetString("CanRate"));

            // Port 0 asks for a free port, and stopping the listener leaves nothing at that port,
            // so the next fetch fails and the stored "NO" must stay.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("RATING_URL", "http://localhost:" + port + "/rating");
            Load("MainMenu");
            Wait(0.5f);
            Assert.Equal("NO", PlayerPrefs.GetString("CanRate"));
        }
        finally
        {
            // The environment variable is process-wide, so it is cleared, and the file is removed
            // even when an assertion fails.
            Environment.SetEnvironmentVariable("RATING_URL", null);
            File.Delete(file);
        }
    }

    [Fact]
    public void TypeWriterTypesEachMessageThenHidesAndSkipShowsAllAtOnce()
    {
        Load("MainMenu");
        Text text = Obj("textComp").GetComponent<Text>();
        // Typing has started by the first frame: one letter, then two after 0.2 seconds.
        Assert.Equal("W", text.text);
        Wait(0.2f);
        Assert.Equal("We", text.text);
        Wait(5.9f);
        Assert.Equal("P", text.text);
        // After the second message is typed, the typewriter hides itself.
        Wait(5.5f);
        Assert.False(Shown("TypeWriter"));

        Load("MainMenu");
        // Skip puts the whole given text in at once, and the typewriter stays shown afterwards.
        Click(() => Get<TypeWriterEffects>().Skip(Obj("textComp").GetComponent<Text>(), "Welcome to the city."));
        Wait(3f);
        Assert.Equal("Welcome to the city.", Obj("textComp").GetComponent<Text>().text);
        Assert.True(Shown("TypeWriter"));
    }

    [Fact]
    public void DraggingTheShowroomTurnsIt()
    {
        Load("MainMenu");
        Engine.Drag(Obj("Showroom"), 2);
        // eulerAngles.y is reported in the 0–360 range, so the turn is checked against 320 with a
        // 0.001 tolerance.
        Assert.Equal(320f, Obj("Showroom").transform.eulerAngles.y, 3);
    }

    /// <summary>A PNG file's first bytes, enough for its size, as a file: URL.</summary>
    static string Png(int width, int height)
    {
        // The file name depends only on the size, so equal sizes reuse and overwrite one file.
        string file = Path.Combine(Path.GetTempPath(), "promo-" + width + "x" + height + ".png");
        // The buffer is 33 bytes: a 16-byte header, then width and height in four bytes each at
        // offsets 16 and 20, then 9 zero bytes.
        byte[] png = new byte[33];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
        // Each size's bytes are reversed from BitConverter's order, so on a little-endian host the
        // most significant byte comes first.
        BitConverter.GetBytes(width).Reverse().ToArray().CopyTo(png, 16);
        BitConverter.GetBytes(height).Reverse().ToArray().CopyTo(png, 20);
        File.WriteAllBytes(file, png);
        return new Uri(file).AbsoluteUri;
    }
}
