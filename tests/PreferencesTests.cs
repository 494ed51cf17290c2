/*
 * Shows that setting a Preferences value writes it to PlayerPrefs at once, and that Reset restores
 * the defaults: 0 coins, level 1 unlocked and only item 0 unlocked.
 */
using UnityEngine;
using Xunit;

public class PreferencesTests : Play
{
    [Fact]
    public void SetterSavesAtOnceAndResetBringsTheDefaultsBack()
    {
        Preferences.Instance.Coins = 250;
        Preferences.Instance.LevelUnlock = 4;
        Assert.Equal(250, PlayerPrefs.GetInt("coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelUnlock"));

        Preferences.Instance.Reset();

        Assert.Equal(0, Preferences.Instance.Coins);
        Assert.Equal(1, Preferences.Instance.LevelUnlock);
        Assert.Equal("0", Preferences.Instance.UnlockedItems);
    }
}
