/*
 * Drives the combat rules through the Play base class. Each test starts a level, presses HUD
 * handlers with Click and lets time pass with Wait or Engine.Frame, then checks health power,
 * reward, shown objects and trace lines. Theories pick the handler by name with
 * Delegate.CreateDelegate, so one body covers several weapons or blows. Gangster and Aim set up
 * the level 3 fights, and several tests switch the static Hudscript.enableAI off so a provoked
 * enemy stays under the crosshair.
 */
using System;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
    /// <summary>Starts the gangsters' mission of level 3 and puts the crosshair on one of them.</summary>
    GameObject Gangster(string name)
    {
        Start(3);
        Enter("Player", "Level3");
        return Aim(name);
    }

    /// <summary>
    /// Puts the crosshair on the target's x and y with z held at 0, and leaves the level running,
    /// so a test can switch targets mid-fight.
    /// </summary>
    static GameObject Aim(string name)
    {
        GameObject target = Obj(name);
        MeleeShooterController.Instance.Crosshair.position = new Vector3(target.transform.position.x, target.transform.position.y, 0);
        return target;
    }

    static float Power(GameObject human) => human.GetComponent<HealthController>().power;

    [Theory]
    [InlineData("OnPistolSelectBtn", "PistolShootBtn")]
    [InlineData("OnRifleSelectBtn", "RifleShootBtn")]
    [InlineData("OnBazookaSelectBtn", "BazookaShootBtn")]
    [InlineData("OnBatSelectBtn", null)]
    public void AimShowsTheEquippedGunsShootButtonOnly(string select, string button)
    {
        Start(1);
        // CreateDelegate binds the named no-argument hud method; a name that does not match throws
        // ArgumentException.
        Click((Action)Delegate.CreateDelegate(typeof(Action), hud, select));
        Click(hud.OnAimButtonPressed);
        foreach (string shoot in new[] { "PistolShootBtn", "RifleShootBtn", "BazookaShootBtn" })
            Assert.Equal(shoot == button, Shown(shoot));
        Assert.False(Shown("InventoryBtn"));
        Assert.True(Shown("Crosshair"));
        Click(hud.OnAimButtonPressed);
        // The second aim press turns aiming off; for the bat row null falls back to the pistol's
        // button, which must be hidden too.
        Assert.False(Shown(button ?? "PistolShootBtn") || Shown("Crosshair"));
        Assert.True(Shown("InventoryBtn"));
    }

    [Theory]
    [InlineData("PistolShootBtnPressed")]
    [InlineData("BazookaShootBtnPressed")]
    [InlineData("RifleShootBtnDown")]
    public void AShotProvokesAndHurtsTheEnemyUnderTheCrosshairOnceASecond(string shoot)
    {
        GameObject enemy = Gangster("Gangster3B");
        // Provoked enemies walk to the player: with AI off they stay under the crosshair.
        Hudscript.enableAI = false;
        Action fire = (Action)Delegate.CreateDelegate(typeof(Action), hud, shoot);
        // Two shots in a row hurt once: power drops from 15 to 10, so a hit costs 5, and
        // Gangster3A beside it keeps its 15.
        Click(fire);
        Click(fire);
        Assert.True(enemy.GetComponent<EnemyAI>().isPissed);
        Assert.Equal(10, Power(enemy));
        Assert.Equal(15, Power(Obj("Gangster3A")));
        Assert.Contains("particles: play muzzleFlash[0]", trace);
        // A second later one more shot takes power from 10 to 5; RifleShootBtnUp 0.2 seconds after
        // releases the held fire of the rifle row.
        Wait(1f);
        Click(fire);
        Wait(0.2f);
        Click(hud.RifleShootBtnUp);
        Wait(1f);
        Assert.Equal(5, Power(enemy));
    }

    [Fact]
    public void KilledEnemiesDropCashPayTheirRewardAndTheLastCompletesTheLevel()
    {
        GameObject first = Gangster("Gangster3A");
        Hudscript.enableAI = false;
        // Three pistol shots a second apart take the 15 power to 0; the kill drops cash, pays 50
        // and disables the EnemyAI.
        for (int i = 0; i < 3; i++)
        {
            Click(hud.PistolShootBtnPressed);
            Wait(1f);
        }
        Assert.Contains("spawn: CashObj(Clone)", trace);
        Assert.Equal(50, hud.reward);
        Assert.False(first.GetComponent<EnemyAI>().enabled);
        Aim("Gangster3B");
        for (int i = 0; i < 3; i++)
        {
            Click(hud.PistolShootBtnPressed);
            Wait(1f);
        }
        Assert.Equal(100, hud.reward);
        // Progress does not move at the last kill but reaches 4 within 2.1 seconds, and both
        // bodies are gone 2 seconds after that.
        Assert.Equal(3, GameData.GetCurrentLevel());
        Wait(2.1f);
        Assert.Equal(4, GameData.GetCurrentLevel());
        Wait(2f);
        Assert.Null(Engine.Find("Gangster3A"));
        Assert.Null(Engine.Find("Gangster3B"));
    }

    [Fact]
    public void ACivilianCanBeShotDeadButPaysNothing()
    {
        Start(1);
        GameObject civilian = Aim("Civilian");
        // Three shots a second apart bring the civilian to 0 power; it dies and hides its health
        // bar, the reward stays 0, and it is removed within 4.1 seconds.
        for (int i = 0; i < 3; i++)
        {
            Click(hud.PistolShootBtnPressed);
            Wait(1f);
        }
        Assert.Equal(0, Power(civilian));
        Assert.Contains("anim: Civilian isDead = True", trace);
        Assert.False(civilian.transform.Find("HealthBarBG").gameObject.activeSelf);
        Assert.Equal(0, hud.reward);
        Wait(4.1f);
        Assert.Null(Engine.Find("Civilian"));
    }

    [Fact]
    public void AKilledRiderFallsOffTheBikeAndPaysItsReward()
    {
        Start(1);
        GameObject rider = Obj("Rider");
        // One HealthDeduct of 15, run through Click, kills the rider: it leaves the bike's
        // hierarchy, 50 is paid, and it is removed within 5.1 seconds.
        Click(() => rider.GetComponent<RiderHealthController>().HealthDeduct(15));
        Assert.Null(rider.transform.parent);
        Assert.Equal(50, hud.reward);
        Assert.Contains("sound: play deathSound", trace);
        Wait(5.1f);
        Assert.Null(Engine.Find("Rider"));
    }

    [Theory]
    [InlineData("OnPunchBtnPressed", "LeftPunch", "RightPunch")]
    [InlineData("OnKickBtnPressed", "LeftKick", "RightKick")]
    [InlineData("OnBatAttackBtnPressed", "BatAttack", "BatAttack2")]
    public void MeleeBlowsPickOneOfTwoAnimations(string blow, string one, string other)
    {
        Start(1);
        Action press = (Action)Delegate.CreateDelegate(typeof(Action), hud, blow);
        for (int i = 0; i < 40; i++)
            Click(press);
        // Every press must fire exactly one of the two triggers, 40 in all, and both must appear
        // at least once.
        int ones = Count("anim: Micheal1 trigger " + one), others = Count("anim: Micheal1 trigger " + other);
        Assert.Equal(40, ones + others);
        Assert.True(ones > 0 && others > 0);
    }

    [Fact]
    public void AnimationEventsSwitchTheLimbAndBatColliders()
    {
        Start(1);
        MeleeShooterController shooter = MeleeShooterController.Instance;
        // Enabling one collider leaves the others as they were, a Disable event turns off its own
        // collider, and AllColliderDisable turns off all five.
        shooter.LeftPunchColliderEnable_AnimEvent();
        shooter.RightKickColliderEnable_AnimEvent();
        shooter.BatColliderEnable_AnimEvent();
        Assert.True(shooter.leftArm.enabled && shooter.rightLeg.enabled && shooter.BatCollider.enabled);
        Assert.False(shooter.rightArm.enabled || shooter.leftLeg.enabled);
        shooter.LeftPunchColliderDisable_AnimEvent();
        Assert.False(shooter.leftArm.enabled);
        shooter.RightPunchColliderEnable_AnimEvent();
        shooter.LeftKickColliderEnable_AnimEvent();
        shooter.AllColliderDisable_AnimEvent();
        Assert.DoesNotContain(new Collider[] { shooter.leftArm, shooter.rightArm, shooter.leftLeg, shooter.rightLeg, shooter.BatCollider }, c => c.enabled);
    }

    [Fact]
    public void AProvokedEnemyWalksToThePlayerAndAttacksInRangeUnlessAIIsOff()
    {
        GameObject enemy = Gangster("Gangster3A");
        // The player stands 10 units from the gangster's z of 20; with AI off the provoked enemy
        // holds still for a second.
        Obj("Player").transform.position = new Vector3(50, 0, 10);
        enemy.GetComponent<EnemyAI>().isPissed = true;
        Hudscript.enableAI = false;
        Wait(1f);
        Assert.Equal(20, enemy.transform.position.z);
        Hudscript.enableAI = true;
        // With AI on it covers 2 units in the first second, 20 to 18 within three decimals, but
        // attacks only after 4 more seconds of walking.
        Wait(1f);
        Assert.Equal(18, enemy.transform.position.z, 3);
        Assert.DoesNotContain("anim: Gangster3A Attack = True", trace);
        Wait(4f);
        Assert.Contains("anim: Gangster3A Attack = True", trace);
        Obj("Player").transform.position = new Vector3(50, 0, 0);
        Engine.Frame();
        Assert.Contains("anim: Gangster3A Attack = False", trace);
    }

    [Fact]
    public void StealthAttackOnANearEnemyHidesThePlayerAndTheEnemyPlaysAssassinate()
    {
        Gangster("Gangster3A");
        // At z 19, one unit from the gangster, one frame offers the stealth attack; the click
        // removes the tagged player and the controls, Assassinate follows within 0.5 seconds, and
        // both are back 2 seconds after the click.
        Obj("Player").transform.position = new Vector3(50, 0, 19);
        Engine.Frame();
        Assert.True(Shown("StealthBtn"));
        Assert.Same(Obj("Gangster3A"), hud.EnemyToSneakAttack);
        Click(hud.OnStealthAttackClicked);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.False(Shown("StealthBtn") || Shown("gamePlayControls"));
        Wait(0.5f);
        Assert.Contains("anim: Gangster3A trigger Assassinate", trace);
        Wait(1.5f);
        Assert.True(Shown("Micheal1") && Shown("gamePlayControls"));
    }

    [Fact]
    public void LeavingTheSneakRangeWithdrawsTheStealthAttack()
    {
        Gangster("Gangster3A");
        Obj("Player").transform.position = new Vector3(50, 0, 19);
        Engine.Frame();
        // Stepping back to z 10 withdraws both the button and the stored target on the next frame.
        Obj("Player").transform.position = new Vector3(50, 0, 10);
        Engine.Frame();
        Assert.False(Shown("StealthBtn"));
        Assert.Null(hud.EnemyToSneakAttack);
    }
}
