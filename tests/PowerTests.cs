/*
 * Checks how power buttons and pickups appear in gameplay, through saved unlocks, timed awards and
 * contact with pickups. Gameplay loads a mode after a wipe of PlayerPrefs, and keys such as
 * collectPowerN and PowersCollected are set beforehand to steer the load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerTests : Play
{
    /// <summary>
    /// The five buttons that the all-powers state shows.
    /// </summary>
    static readonly string[] buttons = { "SwingBtn", "FireballBtn", "RopeBtn", "JumpBtn", "PistolBtn" };

    [Fact]
    public void AllPowersSavedShowEveryButtonAndNoPickups()
    {
        PlayerPrefs.SetString("PowersCollected", "true");
        Gameplay(1);
        Assert.All(buttons, b => Assert.True(Shown(b)));
        Assert.False(Shown("Pickups"));
    }

    [Fact]
    public void TimedUnlocksAwardPistolFireballThenAll()
    {
        // Times here add up: the pistol comes at 180.1 s, the fireball by 240.1 s and all powers
        // by 480.1 s. Each award hides its pickup and shows its message.
        Gameplay(0);
        Assert.True(Shown("Pickup4"));
        Wait(180.1f);
        Assert.True(Shown("PistolBtn"));
        Assert.True(Shown("CollectPowerPanel"));
        Assert.Equal("Pistol Awarded", Get<Text>("CollectPowerText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("collectPower4"));
        Assert.False(Shown("Pickup4"));

        Wait(60);
        Assert.True(Shown("FireballBtn"));
        Assert.Equal("Fireball Shooting is unlocked", Get<Text>("CollectPowerText").text);
        Assert.False(Shown("Pickup1"));
        Assert.True(Shown("Pickup2"));

        Wait(240);
        Assert.All(buttons, b => Assert.True(Shown(b)));
        Assert.Equal("Congrats, All powers are Unlocked", Get<Text>("CollectPowerText").text);
        Assert.Equal("true", PlayerPrefs.GetString("PowersCollected"));
        Assert.False(Shown("Pickups"));
    }

    [Fact]
    public void ModeTwoHidesButtonsAndSavedUnlocksShowTheirs()
    {
        // Mode 2 shows no power button and no Pickup0.
        Gameplay(2);
        Assert.All(buttons, b => Assert.False(Shown(b)));
        Assert.Null(Find("Pickup0"));

        // A saved collectPower3 flag shows the jump button and hides Pickup3 on the next load, and
        // leaves the other pickups in place.
        PlayerPrefs.SetInt("collectPower3", 1);
        Gameplay(0);
        Assert.True(Shown("JumpBtn"));
        Assert.False(Shown("SwingBtn"));
        Assert.False(Shown("Pickup3"));
        Assert.True(Shown("Pickup2"));
    }

    [Fact]
    public void PlayerOnFootCollectsEveryPickup()
    {
        Gameplay(0);
        // Touching Pickup0 on foot grants swing and saves collectPower0. PowersCollected is set
        // only after all five pickups are collected.
        Program.Hit(Find("Player"), Find("Pickup0"));
        Host.Frame();
        Assert.True(Shown("SwingBtn"));
        Assert.True(Shown("CollectPowerPanel"));
        Assert.Equal("Swing collected", Get<Text>("CollectPowerText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("collectPower0"));
        Assert.False(Shown("Pickup0"));
        Assert.Equal("", PlayerPrefs.GetString("PowersCollected"));

        for (int i = 1; i < 5; i++) Program.Hit(Find("Player"), Find("Pickup" + i));
        Assert.Equal("true", PlayerPrefs.GetString("PowersCollected"));
        Assert.Equal("All Powers Collected", Get<Text>("CollectPowerText").text);
    }

    [Fact]
    public void OnlyThePlayersCarIsToldToGetOut()
    {
        Gameplay(0);
        // A car other than PlayerCar does nothing. PlayerCar gets the get-out panel, and the
        // pickup stays uncollected.
        Program.Hit(Find("FastCar"), Find("Pickup2"));
        Assert.False(Shown("GetOutCarPanel"));
        Program.Hit(Find("PlayerCar"), Find("Pickup2"));
        Host.Frame();
        Assert.True(Shown("GetOutCarPanel"));
        Assert.True(Shown("Pickup2"));
        Assert.False(Shown("RopeBtn"));
    }
}
