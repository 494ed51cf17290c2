/*
 * Checks the level flow through the Play base class: the saved character at start, mission
 * markers, completion and failure, the bomb, damage, pickups, the inventory, the store and the
 * rate prompt. Saved choices go into GameData before Start so the level loads with them; tests
 * then use Enter, Click and Wait and read back GameData, hud fields, shown objects and trace
 * lines. The cash figures fit a starting balance of 100: one Cash pickup makes 200, the store
 * spends exactly 100, and a level reward makes 600.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    /// <summary>
    /// Level n's marker is the start child of Levels[n - 1], since the Levels index counts from 0.
    /// </summary>
    static bool StartMarkerShown(int level) => Obj("Levels[" + (level - 1) + "]").transform.Find("start").gameObject.activeSelf;

    [Fact]
    public void TheSavedCharacterOutfitAndMaskPlayAtASpawnPointInTheSavedLevel()
    {
        // Player 2 in outfit 3 plays as Trevor3, and mask 4 switches on the fourth of six masks,
        // index 3, alone.
        GameData.SetCurrentPlayer(2);
        GameData.SetOutfitEquipped(3);
        GameData.SetMaskEquipped(4);
        Start(2);
        GameObject player = Obj("Player");
        Assert.Equal("Trevor3", player.name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Equal(new[] { false, false, false, true, false, false }, player.GetComponent<ActivePlayerMasks>().Masks.Select(m => m.activeSelf));
        Assert.Contains(player.transform.position.x, new[] { 0f, 2f, 4f, 6f });
        Assert.Same(player.transform, PlayerCamera.Instance.target);
        Assert.True(Shown("Levels[1]"));
        Assert.False(Shown("Levels[0]"));
        Assert.Contains("spawn: Env(Clone)", trace);
        Assert.Contains("spawn: Environment(Clone)", trace);
    }

    [Theory]
    [InlineData(1, "Diffuse the bomb before it blows out", 0)]
    [InlineData(2, "Snatch the marked car and take it to your hideout", 0)]
    [InlineData(3, "Find the gangsters and make them taste dust!", 2)]
    [InlineData(4, "Find the gangsters and make them taste dust!", 2)]
    [InlineData(5, "Get into the car and hunt down the most wanted gangsters!", 2)]
    public void EachMarkerStartsItsMission(int level, string objective, int enemies)
    {
        Start(level);
        Enter("Player", "Level" + level);
        Assert.Equal(level, Constants.selectedLevel);
        Assert.True(Shown("missionDetailsScreen"));
        Assert.Equal(objective, hud.missionDetailText.text);
        Assert.False(StartMarkerShown(level));
        Assert.Equal(enemies, Constants.totalEnemies);
        // The && skips Shown for levels 1 and 2, so no Gangsters object is looked up there; from
        // level 3 the group must be shown exactly when the mission counts enemies.
        Assert.Equal(enemies > 0, level > 2 && Shown("Gangsters" + level));
        Assert.Equal(level == 4 || level == 5, Shown("MissionHintBG"));
    }

    [Fact]
    public void TheCarIsMadeOnceUntilTheLevelFails()
    {
        Start(2);
        Enter("Player", "Level2");
        Click(Get<CreateAI>().CreateLevel2Vehicle);
        // The car is spawned once; only after the level fails, with screen and marker back a
        // second later, does a second call spawn another, making 2.
        Assert.Equal(1, Count("spawn: Level2Car(Clone)"));
        Click(hud.DisplayLevelFailed);
        Wait(1f);
        Assert.True(Shown("levelFailedScreen") && StartMarkerShown(2));
        Click(Get<CreateAI>().CreateLevel2Vehicle);
        Assert.Equal(2, Count("spawn: Level2Car(Clone)"));
    }

    [Fact]
    public void MeetingTheDealerCompletesLevelOne()
    {
        Start(1);
        Enter("Player", "Level1Meet");
        // Meeting the dealer enables its NavMeshAgent and moves progress to 2 at once, while the
        // complete screen waits up to 0.2 seconds.
        Assert.Contains("enabled: Dealer NavMeshAgent = True", trace);
        Assert.Equal(2, GameData.GetCurrentLevel());
        Wait(0.2f);
        Assert.True(Shown("levelCompleteScreen") && Shown("Levels[1]"));
        Assert.Null(Engine.Find("Level1Meet"));
    }

    [Fact]
    public void TheBombTicksDownThenBlastsAndTheLevelComesBack()
    {
        Start(1);
        Enter("Player", "Level1");
        Assert.True(Shown("Bomb") && Shown("TimerText"));
        // 91 seconds in, the clock reads 00:09, so it counts down from 100 seconds; 11.1 seconds
        // more runs past zero, setting off the explosion with time scaled to 0.2.
        Wait(91f);
        Assert.Equal("00:09", Obj("TimerText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("sound: play ClockTickingSound", trace);
        Wait(11.1f);
        MissionManager.BombMission bomb = Get<MissionManager>().lvl1;
        Assert.True(bomb.ExplosionCamera.activeSelf && bomb.Explosion.activeSelf);
        Assert.Equal(0.2f, Time.timeScale);
        Wait(1f);
        // The failed screen follows within a second and takes down bomb and clock; ten seconds
        // later the explosion is off, the marker is back and progress stays at 1.
        Assert.True(Shown("levelFailedScreen"));
        Assert.False(Shown("Bomb") || Shown("TimerText"));
        Wait(10f);
        Assert.False(bomb.ExplosionCamera.activeSelf || bomb.Explosion.activeSelf);
        Assert.True(StartMarkerShown(1));
        Assert.Equal(1, GameData.GetCurrentLevel());
    }

    [Fact]
    public void HoldingDefuseFiveSecondsCompletesTheLevelOnceAndLettingGoStartsTheBarAgain()
    {
        Start(1);
        Enter("Player", "Level1");
        Engine.Trigger("OnTriggerStay", Obj("Player"), Obj("BombDiffuse"));
        Assert.True(Shown("BombDiffuseBtn"));
        // Letting go after two seconds empties the bar to 0, so the second hold must last all five
        // seconds: at 4.8 the level is still 1, at 5.1 it is 2.
        Click(() => hud.OnBombDiffuseBtn(true));
        Wait(2f);
        Click(() => hud.OnBombDiffuseBtn(false));
        Assert.Equal(0, hud.BombDiffuseBar.fillAmount);
        Click(() => hud.OnBombDiffuseBtn(true));
        Wait(4.8f);
        Assert.Equal(1, GameData.GetCurrentLevel());
        Wait(0.3f);
        Assert.Equal(2, GameData.GetCurrentLevel());
        Assert.False(Shown("BombDiffuseBtn") || Shown("TimerText"));
        Wait(1f);
        // The completion sound plays once and cash goes from 100 to 600.
        Assert.Equal(1, Count("sound: play LevelCompleteSound"));
        Assert.Equal(600, GameData.GetCash());
    }

    [Theory]
    [InlineData(3, 3, 4)]
    [InlineData(2, 4, 4)]
    public void LevelCompleteSavesProgressOnlyFromTheFurthestLevelAndPaysTheReward(int played, int furthest, int furthestAfter)
    {
        Start(furthest);
        Constants.selectedLevel = played;
        Click(hud.DisplayLevelComplete);
        Assert.Equal(furthestAfter, GameData.GetCurrentLevel());
        Wait(0.2f);
        Assert.True(Shown("levelCompleteScreen") && Shown("Levels[" + (furthestAfter - 1) + "]"));
        Assert.Null(Engine.Find("Levels[" + (played - 1) + "]"));
        Assert.Equal(600, GameData.GetCash());
        Assert.Equal("600", hud.CashText.text);
    }

    [Theory]
    [InlineData(3, false, true)]
    [InlineData(4, false, false)]
    [InlineData(5, true, false)]
    public void RatePromptFollowsLevelsThreeFiveAndNineUntilRated(int level, bool rated, bool shown)
    {
        // The rating is saved before Start; of the rows, the prompt shows only after unrated level
        // 3, not after level 4, and not after 5 once rated.
        if (rated)
            GameData.SetRateUs();
        Start(level);
        Constants.selectedLevel = level;
        Click(hud.DisplayLevelComplete);
        Wait(1f);
        Assert.Equal(shown, Shown("rateUsScreen"));
    }

    [Fact]
    public void RatePromptYesSavesAndLinksNoAndLaterOnlyClose()
    {
        Start(1);
        // No and Later both close the prompt and leave status 0; Yes closes it, saves 1 in
        // GameData and Preferences and traces a url line.
        Click(hud.rateUsDisplay);
        Click(hud.onRateUsNo);
        Click(hud.rateUsDisplay);
        Click(hud.onRateUsLater);
        Assert.False(Shown("rateUsScreen"));
        Assert.Equal(0, GameData.GetRateUsStatus());
        Click(hud.rateUsDisplay);
        Click(hud.onRateUsYes);
        Assert.False(Shown("rateUsScreen"));
        Assert.Equal(1, GameData.GetRateUsStatus());
        Assert.Equal(1, Preferences.Instance.RateUs);
        Assert.Contains(trace, l => l.StartsWith("url:"));
    }

    [Fact]
    public void EnemyWeaponTakesTwoOnceASecondAndTheHeartBeatsUnderThirty()
    {
        Start(1);
        // Two entries at the same moment cost 2 once, 100 to 98, and the bar shows power over 100,
        // 0.98; a second later a hit from 31 lands at 29, under 30, which starts the heartbeat.
        Enter("Player", "EnemyWeapon");
        Enter("Player", "EnemyWeapon");
        Assert.Equal(98, Health.power);
        Assert.Equal(0.98f, hud.healthBar.fillAmount, 3);
        Assert.True(Shown("bloodStain"));
        Health.power = 31;
        Wait(1f);
        Enter("Player", "EnemyWeapon");
        Assert.Equal(29, Health.power);
        Assert.Contains("sound: play HeartBeatSound", trace);
    }

    [Fact]
    public void DeathShowsWastedThenLoadsTheLevelAgain()
    {
        Start(1);
        // A hit of 2 at power 2 kills: controls hide at once, Wasted shows by 3 seconds and
        // LoadingScene is active by 4.1.
        Health.power = 2;
        Enter("Player", "EnemyWeapon");
        Assert.True(Health.isDead);
        Assert.False(Shown("gamePlayControls"));
        Wait(3f);
        Assert.True(Shown("WastedScreen"));
        Wait(1.1f);
        Assert.Equal("LoadingScene", Scene);
    }

    [Fact]
    public void WaterShowsWastedOnce()
    {
        Start(1);
        Enter("Player", "Water");
        Enter("Player", "Water");
        Assert.True(Shown("WastedScreen"));
        Assert.Equal(1, Count("sound: play LevelFailedSound"));
    }

    [Theory]
    [InlineData(90, 95)]
    [InlineData(96, 96)]
    public void FirstAidGivesFiveUpToAHundred(float before, float after)
    {
        Start(1);
        // Five is refused, not clamped, when it would pass 100: 90 becomes 95 but 96 stays 96; the
        // kit is destroyed in both rows.
        Health.power = before;
        Enter("Player", "FirstAid");
        Assert.Equal(after, Health.power);
        Assert.Null(Engine.Find("FirstAid"));
    }

    [Fact]
    public void FinishCompletesTheLevelOnce()
    {
        Start(1);
        Enter("Player", "Finish");
        Enter("Player", "Finish");
        Assert.False(Shown("gamePlayControls"));
        Wait(0.2f);
        Assert.True(Shown("levelCompleteScreen"));
        Assert.Equal(1, Count("sound: play LevelCompleteSound"));
    }

    [Fact]
    public void CashAddsAHundredAndHealthABanana()
    {
        Start(1);
        // The Cash pickup adds 100, 100 to 200, updates the text and leaves an effect; the Health
        // pickup stores one Banana in PlayerPrefs.
        Enter("Player", "Cash");
        Assert.Equal(200, GameData.GetCash());
        Assert.Equal("200", hud.CashText.text);
        Assert.Null(Engine.Find("Cash"));
        Assert.Contains("spawn: PickupEffect(Clone)", trace);
        Enter("Player", "Health");
        Assert.Equal(1, PlayerPrefs.GetInt("Banana"));
        Assert.True(Shown("BananaPickBG"));
    }

    [Fact]
    public void AWeaponPickupShowsTheActionButtonWhichEquipsIt()
    {
        Start(1);
        Enter("Player", "RiflePickup");
        Assert.True(Shown("ActionBtn"));
        // Leaving the trigger hides the button; equipping then hides button and pickup, shows the
        // rifle and its image and hides the pistol.
        Engine.Trigger("OnTriggerExit", Obj("Player"), Obj("RiflePickup"));
        Assert.False(Shown("ActionBtn"));
        Enter("Player", "RiflePickup");
        Click(hud.OnActionBtnPressed);
        Assert.Equal(MeleeShooterController.GunEquipped.Rifle, MeleeShooterController.Instance.PlayerHasGun);
        Assert.False(Shown("ActionBtn") || Shown("RiflePickup"));
        Assert.True(Shown("Rifle") && Shown("RifleImage"));
        Assert.False(Shown("Pistol"));
    }

    [Fact]
    public void InventoryOffersOnlyOwnedWeaponsAndPickingOneEquipsItAndCloses()
    {
        Start(1);
        Click(hud.OnInventoryBtnPressed);
        // Only the pistol is owned at first; while the inventory is open time runs at 0.2 and the
        // listener is muted, and picking the bat restores both to 1.
        Assert.True(Shown("InventoryUI") && Shown("PistolSelectBtn"));
        Assert.False(Shown("RifleSelectBtn") || Shown("BatSelectBtn"));
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        GameData.SetBatStatus();
        Click(hud.OnInventoryBtnPressed);
        Assert.True(Shown("BatSelectBtn"));
        Click(hud.OnBatSelectBtn);
        Assert.Equal(MeleeShooterController.GunEquipped.Bat, MeleeShooterController.Instance.PlayerHasGun);
        Assert.False(Shown("InventoryUI"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("Bat") && Shown("BatImage"));
    }

    [Fact]
    public void StoreSwapsTheHudAndBuysOnlyWithEnoughCash()
    {
        Start(1);
        Click(hud.OnStoreBtnPressed);
        Assert.True(Shown("StoreObject") && Shown("StoreCanvas") && hud.StoreCam.enabled);
        Assert.False(Shown("Canvases[0]") || Shown("miniMap"));
        // With 100 cash, 150 fails and shows CantBuy while 60 buys and equips the rifle; the shirt
        // at 30 equips outfit 3, and the cat mask at 10 is owned but worn only after
        // OnCatMaskEquipped, leaving 0 so the skull at 1 fails.
        Click(() => hud.OnRifleConfirmBtnPressed(150));
        Assert.True(Shown("CantBuy"));
        Assert.Equal(0, GameData.GetRifleStatus());
        Click(() => hud.OnRifleConfirmBtnPressed(60));
        Assert.Equal(1, GameData.GetRifleStatus());
        Assert.Equal(1, GameData.GetRifleEquipped());
        Assert.True(Shown("rifleEquipBtn"));
        Click(() => hud.OnBlueShirtPurchaseBtnPressed(30));
        Assert.Equal(3, GameData.GetOutfitEquipped());
        Click(() => hud.OnCatMaskPurchaseBtnPressed(10));
        Assert.Equal(0, GameData.GetMaskEquipped());
        Click(hud.OnCatMaskEquipped);
        Assert.Equal(1, GameData.GetMaskEquipped());
        Assert.Equal(1, GameData.GetCatMask());
        Assert.Equal(0, GameData.GetCash());
        Click(() => hud.OnSkullMaskPurchaseBtnPressed(1));
        Assert.Equal(0, GameData.GetSkullMask());

        Click(hud.OnStoreBackBtn);
        Assert.True(Shown("Canvases[0]") && Shown("miniMap"));
        Assert.False(Shown("StoreObject") || hud.StoreCam.enabled);
    }

    [Fact]
    public void LeavingTheStorePlaysTheCharacterInTheSavedOutfitAndMask()
    {
        Start(1);
        // Leaving the store replaces the player with Micheal3 at the same x, mask 2 on Masks[1],
        // one tagged object only, with camera and minimap following the new transform.
        Obj("Player").transform.position = new Vector3(30, 0, 5);
        GameData.SetOutfitEquipped(3);
        GameData.SetMaskEquipped(2);
        Click(hud.OnStoreBtnPressed);
        Click(hud.OnStoreBackBtn);
        GameObject player = Obj("Player");
        Assert.Equal("Micheal3", player.name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.True(player.GetComponent<ActivePlayerMasks>().Masks[1].activeSelf);
        Assert.Equal(30, player.transform.position.x);
        Assert.Same(player.transform, PlayerCamera.Instance.target);
        Assert.Same(player.transform, Get<bl_MiniMap>().Target);

        player.transform.position = new Vector3(40, 0, 5);
        GameData.SetOutfitEquipped(5);
        Click(hud.OnStoreBtnPressed);
        Click(hud.OnStoreBackBtn);
        Assert.Equal("Micheal5", Obj("Player").name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Equal(40, Obj("Player").transform.position.x);
        // After a second swap to outfit 5, aim and punch still reach the new player, traced on
        // Micheal5.
        Click(hud.OnAimButtonPressed);
        Assert.True(Obj("Player").GetComponent<MeleeShooterController>().aiming);
        Click(hud.OnPunchBtnPressed);
        Assert.Contains(trace, l => l.StartsWith("anim: Micheal5 trigger"));
    }
}
