/*
 * Plays the level-based mode: the chosen player and level are shown, pause and resume, level
 * completion with unlocking and the rating prompt, game over, and the next, replay and main menu
 * buttons. Each test sets the selected item, the level and the unlocked level in Preferences, then
 * loads the scene, so the scene reads them on start.
 */
using UnityEngine;
using Xunit;

public class LevelBasedTests : Play
{
    /// <summary>
    /// This is an overload beside Play.Start(int). Preferences are one-based and the shown arrays
    /// are zero-based, so Itemselected 2 shows Players[1] and Level 3 shows Levels[2].
    /// </summary>
    void Start(int level, int unlocked)
    {
        Preferences.Instance.Itemselected = 2;
        Preferences.Instance.Level = level;
        Preferences.Instance.LevelUnlock = unlocked;
        Load("LevelBased");
    }

    [Fact]
    public void ThePickedPlayerAndLevelAreShownAndPauseFreezesTime()
    {
        Start(3, 3);
        Assert.True(Shown("Players[1]") && Shown("Levels[2]"));
        Assert.False(Shown("Players[0]") || Shown("Levels[0]"));
        GameManager game = Get<GameManager>();
        Click(game.btn_pause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pausePanel"));
        Assert.False(Shown("GamePlayPanel"));
        Click(game.btn_resume);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("GamePlayPanel"));
        Assert.False(Shown("pausePanel"));

        Preferences.Instance.Itemselected = 4;
        // Changing only the item and reloading shows that the player is chosen again on every
        // load: Itemselected 4 gives Players[3].
        Load("LevelBased");
        Assert.True(Shown("Players[3]"));
    }

    [Theory]
    [InlineData(3, 3, 4)]
    [InlineData(2, 3, 3)]
    [InlineData(10, 10, 10)]
    public void CompletingTheHighestLevelUnlocksTheNext(int level, int unlocked, int unlockedAfter)
    {
        Start(level, unlocked);
        Click(Get<GameManager>().levelComplete);
        // The completion screen appears after a delay, so time is frozen and panels are swapped
        // only once half a second has passed.
        Wait(0.5f);
        Assert.Equal(unlockedAfter, Preferences.Instance.LevelUnlock);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("GamePlayPanel"));
        Assert.True(Shown("RateUsPanel"));
        // The next button appears only below level 10.
        Assert.Equal(level < 10, Shown("nextButton"));
    }

    [Fact]
    public void RatePromptShowsUntilRatedThenLevelCompleteShowsAtOnce()
    {
        Start(1, 1);
        GameManager game = Get<GameManager>();
        Click(game.levelComplete);
        Wait(0.5f);
        Click(game.btn_Rate);
        Assert.Equal(1, Preferences.Instance.RateUs);
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("RateUsPanel"));

        // Preferences are reset only when the test starts, so RateUs stays 1 here and the
        // completion screen appears without the prompt.
        Start(1, 2);
        Click(Get<GameManager>().levelComplete);
        Wait(0.5f);
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("RateUsPanel"));
    }

    [Fact]
    public void GameOverShowsAndFreezesTime()
    {
        Start(1, 1);
        Click(Get<GameManager>().GameOverFunc);
        Wait(0.5f);
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("GamePlayPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void NextReplayAndMainMenuLoadTheirScenes()
    {
        Start(4, 4);
        Click(Get<GameManager>().btn_Next);
        // One more frame after Click lets the requested scene load finish before Level and the
        // trace are read.
        Engine.Frame();
        Assert.Equal(5, Preferences.Instance.Level);
        // The first load plus the one from Next make two; Replay makes the third and keeps level
        // 5, which is shown as Levels[4].
        Assert.Equal(2, Count("scene: LevelBased"));
        Assert.True(Shown("Levels[4]"));
        Click(Get<GameManager>().btn_Replay);
        Engine.Frame();
        Assert.Equal(3, Count("scene: LevelBased"));
        Assert.True(Shown("Levels[4]"));
        Click(Get<GameManager>().btn_MainMenu);
        Assert.Equal("MainMenu", Scene);
    }
}
