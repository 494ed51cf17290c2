/*
 * Drives the city scene's heads-up display through one test per behaviour: pause and resume,
 * leaving for the menu, retry and next level, revive, the mission timer, guide lines, music,
 * saving, aiming and the spinning cash pickup. Each test calls a handler through Click, which runs
 * it and then one frame, and uses Wait to advance game time. It then reads what is shown, the
 * timer text, the static flags and the trace.
 */
using UnityEngine;
using Xunit;

public class HudTests : Play
{
    /// <summary>
    /// Every test here begins in the city with saved level 1, and hud is bound to that scene's
    /// Hudscript.
    /// </summary>
    public HudTests()
    {
        Start(1);
    }

    [Fact]
    public void PauseFreezesTheTimerAndResumeBringsTheHudBackThenTheAI()
    {
        Wait(1f);
        // Wait(1f) first, so the timer has already dropped from 100 to 99 seconds before the
        // pause.
        Click(hud.OnPausePressed);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pauseScreen"));
        Assert.False(Shown("miniMap") || Shown("HudItems") || Shown("gamePlayControls"));
        Wait(3f);
        // Three paused seconds leave the timer at 01:39, which proves it only counts while
        // timeScale is 1.
        Assert.Equal("01:39", hud.timerText.text);
        Assert.False(Hudscript.enableAI);
        Click(hud.OnResumePressed);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("miniMap") && Shown("HudItems") && Shown("gamePlayControls"));
        // Resume brings the HUD back at once, but the static AI flag stays off until one more
        // second has passed.
        Assert.False(Shown("pauseScreen") || Hudscript.enableAI);
        Wait(1f);
        Assert.True(Hudscript.enableAI);
    }

    [Fact]
    public void MenuAndRetryLeaveAtNormalSpeed()
    {
        Click(hud.OnPausePressed);
        // Menu is pressed while paused, so the speed must be set back to 1 before the loading
        // placeholder shows.
        Click(hud.onMenuPressed);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("DummyMenuLoading"));
        Load("GamePlay");
        Assert.True(Hudscript.enableAI);
        // Time is frozen by hand so that the assertion below shows retry itself restores normal
        // speed.
        Time.timeScale = 0;
        // The scene was reloaded, so the new Hudscript is looked up instead of reusing hud.
        Click(Get<Hudscript>().onRetryPressed);
        Assert.Equal("LoadingScene", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(10, 10)]
    public void NextGoesToTheFollowingLevelUpToTen(int level, int next)
    {
        Constants.selectedLevel = level;
        Click(hud.onNextPressed);
        // Level 1 advances to 2, while level 10 stays 10 because ten is the cap.
        Assert.Equal(next, Constants.selectedLevel);
        Assert.Equal("LoadingScene", Scene);
    }

    [Fact]
    public void ReviveGivesHealthBackAndRespawnsBlinking()
    {
        Health.power = 0;
        Health.isDead = true;
        // Power 0 with isDead set is the state the failure screen expects, and the screen appears
        // only after a one-second wait.
        Click(hud.DisplayLevelFailed);
        Wait(1f);
        Assert.True(Shown("levelFailedScreen"));
        Click(() => hud.OnRevivePressed(60));
        Assert.Equal(60, Health.power);
        Assert.False(Health.isDead);
        // 60 power shows as a 0.6 fill, so the bar is power out of 100.
        Assert.Equal(0.6f, hud.healthBar.fillAmount, 3);
        Assert.False(Shown("levelFailedScreen"));
        Assert.True(Shown("gamePlayControls") && Shown("HudItems"));
        // Right after revive, the fourth player mesh is hidden as the first step of the respawn
        // blink.
        Assert.Contains("enabled: PlayerMesh[3] SkinnedMeshRenderer = False", trace);
        Assert.Equal(1, Time.timeScale);
        // Ten blinks of 0.4 s.
        Wait(4f);
        // Once the blinking ends, the mesh is visible again and the gameplay sound has been
        // played.
        Assert.True(hud.PlayerMesh[3].enabled);
        Assert.Contains("sound: play GameplaySound", trace);
    }

    [Fact]
    public void MissionTimerCountsDownShowsTimesUpAndStartsAgainOnReset()
    {
        Wait(1f);
        Assert.Equal("01:39", hud.timerText.text);
        // After one second, 99 of 100 seconds remain, so the bar reads 0.99.
        Assert.Equal(0.99f, hud.timeBar.fillAmount, 3);
        // 1 + 101.1 = 102.1 seconds runs past the 100-second limit, so the timer clamps at 00:00
        // and the times-up screen replaces the controls.
        Wait(101.1f);
        Assert.Equal("00:00", hud.timerText.text);
        Assert.True(Shown("timesUpScreen"));
        Assert.False(Shown("gamePlayControls"));
        Click(hud.TimerReset);
        Assert.False(Shown("timesUpScreen"));
        Assert.True(Shown("gamePlayControls"));
        Wait(1f);
        // Reset restarts the count from 100, so one second later the text again reads 01:39.
        Assert.Equal("01:39", hud.timerText.text);
    }

    [Fact]
    public void GuideLinesToggle()
    {
        Click(hud.OnGuideLineBtn);
        Assert.True(Shown("GuideLines"));
        Click(hud.OnGuideLineBtn);
        Assert.False(Shown("GuideLines"));
    }

    [Fact]
    public void ChangeSongPlaysTheNextTrackOnly()
    {
        // The first press plays track 1, so playback starts at track 0. Two more presses wrap back
        // to track 0, and only one track plays at a time.
        AudioSource[] songs = SoundManager.Instance.CarMusicSound;
        Click(hud.ChangeSongBtnPressed);
        Assert.True(songs[1].isPlaying);
        Assert.False(songs[0].isPlaying || songs[2].isPlaying);
        Click(hud.ChangeSongBtnPressed);
        Click(hud.ChangeSongBtnPressed);
        Assert.True(songs[0].isPlaying);
        Assert.False(songs[1].isPlaying || songs[2].isPlaying);
    }

    [Fact]
    public void SavedPositionComesBackOnLoadAfterAStoreVisit()
    {
        GameData.SetOutfitEquipped(3);
        // A store visit comes first so that saving and loading are tested after leaving the store.
        Click(hud.OnStoreBtnPressed);
        Click(hud.OnStoreBackBtn);
        Transform player = Obj("Player").transform;
        player.position = new Vector3(10, 0, 5);
        Click(Get<SaveManager>().Save);
        player.position = new Vector3(1, 1, 1);
        Click(Get<SaveManager>().Load);
        // The three coordinates are compared as exact floats, so the loaded position must equal
        // the saved one, not just come close.
        Assert.Equal(new[] { 10f, 0f, 5f }, new[] { player.position.x, player.position.y, player.position.z });
    }

    [Fact]
    public void AimAngleFollowsRotationInSignedDegrees()
    {
        PlayerAim aim = PlayerAim.Instance;
        aim.SetRotation(30);
        // The angle reads back negated, so a rotation of 30 gives -30.
        Assert.Equal(-30, aim.GetAngle(), 3);
        aim.SetRotation(-50);
        // 20 holds only if the rotations add: 30 + (-50) = -20, read back negated as 20.
        Assert.Equal(20, aim.GetAngle(), 3);
    }

    [Fact]
    public void CashPickupSpins()
    {
        float before = Obj("Cash").transform.eulerAngles.y;
        Wait(1f);
        // One second of spin adds 90 degrees, wrapped into 0–360 to match eulerAngles, with a 0.01
        // tolerance.
        Assert.Equal((before + 90) % 360, Obj("Cash").transform.eulerAngles.y, 2);
    }
}
