/*
 * Exercises the main menu handler from a fresh first launch: the start-up reward, the player and
 * mode panels, mode unlocking, scene loads and ad rewards. MainMenuHandler.instance is read on
 * each use, and coin counts are traced from the 400 granted at first launch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    MainMenuHandler Menu => MainMenuHandler.instance;

    [Fact]
    public void FirstLaunchGrantsOnceUntilReset()
    {
        // The Play constructor has just wiped PlayerPrefs, so this first menu load grants 400
        // coins and 10 of each shot and shows the reward panel.
        Assert.Equal(400, Coins);
        Assert.Equal(10, PlayerPrefs.GetInt("swingAvailable"));
        Assert.Equal(10, PlayerPrefs.GetInt("webAvailable"));
        Assert.True(Shown("FirstTimeReward"));
        Assert.Equal("400", Get<Text>("Coins").text);

        // Reopening the menu keeps the coins and skips the reward. After Reset clears coins to 0,
        // the next open grants the reward again.
        Scenes.Open("MAINMENU");
        Assert.Equal(400, Coins);
        Assert.False(Shown("FirstTimeReward"));

        Menu.Reset();
        Assert.Equal(0, Coins);
        Scenes.Open("MAINMENU");
        Assert.Equal(400, Coins);
        Assert.True(Shown("FirstTimeReward"));
    }

    [Fact]
    public void PlayAndBackOpenAndCloseThePlayerPanel()
    {
        // These four menu calls give three button sounds and two interstitial requests, counted
        // from the captured console text.
        var output = Printed(() =>
        {
            Menu.Play();
            Assert.True(Shown("PlayerSelection"));
            Menu.Back();
            Assert.False(Shown("PlayerSelection"));
            Menu.Play();
            Menu.selectionback();
        });
        Assert.False(Shown("PlayerSelection"));
        Assert.Equal(3, Get<AudioSource>("MainMenu").played);
        Assert.Equal(2, output.Split("interstitial").Length - 1);
    }

    [Fact]
    public void SelectPlayerOpensModesAndModeBackReturns()
    {
        PlayerSelection.playerIndex = 0;
        Menu.Play();
        Get<PlayerSelection>("PlayerSelection").SelectPlayer(1);
        Assert.Equal(1, PlayerSelection.playerIndex);
        Assert.False(Shown("PlayerSelection"));
        Assert.True(Shown("ModeSelection"));

        Menu.modeBack();
        Assert.True(Shown("PlayerSelection"));
        Assert.False(Shown("ModeSelection"));
    }

    [Fact]
    public void UnlockedModeLoadsTheGameplayAfterTwoSeconds()
    {
        MainMenuHandler.missionNum = 2;
        // Selecting unlocked mode 0 replaces the stored mission number 2 with 0, and loads
        // gameplay between 1.9 s and 2.1 s later.
        Menu.SelectMode(0);
        Assert.True(Shown("LoadingPanel"));
        Assert.Equal(0, MainMenuHandler.missionNum);
        Wait(1.9f);
        Assert.Equal("MAINMENU", Scene);
        Wait(0.2f);
        Assert.Equal("SpiderWebGamePlay", Scene);
    }

    [Fact]
    public void LockedModeOpensTheUnlockPanelAndCostsFiveThousand()
    {
        // A level button's first child is active while its mode is locked.
        bool Locked(int i) => Menu.LevelButtons[i].transform.GetChild(0).gameObject.activeSelf;
        Assert.False(Locked(0));
        Assert.True(Locked(1));

        Menu.SelectMode(1);
        Assert.True(Shown("ModeUnlockPanel"));
        Assert.False(Shown("LoadingPanel"));
        Menu.UnlockMode();
        // With 400 coins the 5000 unlock fails. From 5400 it succeeds, leaves 400, saves
        // UnlockMode1 and removes the lock.
        Assert.True(Shown("InsufficientCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockMode1"));

        PlayerPrefs.SetInt("Coins", 5400);
        Menu.UnlockMode();
        Assert.True(Shown("SuccessfullyPurchased"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockMode1"));
        Assert.Equal(400, Coins);
        Assert.False(Locked(1));
        Assert.False(Shown("ModeUnlockPanel"));
    }

    [Fact]
    public void TrainingLoadsTheTutorial()
    {
        Menu.Training();
        Assert.True(Shown("LoadingPanel"));
        Wait(2.1f);
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void WatchVideoPaysThreeHundred()
    {
        // The video reward adds 300 to the starting 400.
        Menu.WatchVideo();
        Assert.Equal(700, Coins);
        Assert.True(Shown("Rewarded"));
    }

    [Fact]
    public void BannerShowsAfterThreeSeconds()
    {
        // The banner request appears only after about 3 s.
        Assert.DoesNotContain("banner", Printed(() => Wait(2.9f)));
        Assert.Contains("banner", Printed(() => Wait(0.2f)));
    }
}
