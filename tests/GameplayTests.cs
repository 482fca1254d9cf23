/*
 * Drives the gameplay scene through MainManger.Instance and checks the effects on active objects,
 * UI texts, PlayerPrefs and the coin total. Each test starts from the fresh first launch that Play
 * sets up, so coins begin at 400 and web and swing shots at 10. Most numbers below are traced from
 * those starting values. Gameplay loads the scene for a mode, Wait and Host.Frame advance
 * simulated time, and Printed captures the console text where an ad request is expected.
 */
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    /// <summary>
    /// Read again on each use, because reloading the scene replaces the instance, as the restart
    /// test checks.
    /// </summary>
    MainManger Game => MainManger.Instance;

    [Fact]
    public void AwakeSetsUpTheChosenPlayerAndMode()
    {
        // Player index 2 is expected to give a body material named "Black" below.
        PlayerSelection.playerIndex = 2;
        MainMenuHandler.missionNum = 1;
        SceneManager.LoadScene("SpiderWebGamePlay");
        // The mission object is still hidden after the first frame and appears only after the
        // second.
        Host.Frame();
        Assert.False(Shown("Mission1"));
        Host.Frame();
        Assert.True(Shown("Mission1"));
        Assert.False(Shown("Mission0"));
        Assert.Equal("Black", Get<SkinnedMeshRenderer>("Body").material.name);
        Assert.Equal("Destroy the cars", Get<Text>("Objective").text);
        Assert.False(Shown("InfoBtn"));
        // Mission 1 also places the player at x = 50.
        Assert.Equal(50, Find("Player").transform.position.x);

        // With all powers saved and mode 0, the info button appears as well.
        PlayerPrefs.SetString("PowersCollected", "true");
        MainMenuHandler.missionNum = 0;
        SceneManager.LoadScene("SpiderWebGamePlay");
        Host.Frame();
        Assert.True(Shown("Mission0"));
        Assert.True(Shown("InfoBtn"));
    }

    [Fact]
    public void RopeButtonUnlocksAfterFiveMinutesAndTThrows()
    {
        // The rope button is still disabled at 299 s and enabled by 300.1 s, so the unlock point
        // lies between the two.
        Gameplay(0);
        Wait(299);
        Assert.False(Get<Button>("ThrowRopeBtn").interactable);
        Wait(1.1f);
        Assert.True(Get<Button>("ThrowRopeBtn").interactable);
        Assert.Equal(255, Get<Image>("ThrowRopeBtn").color.a);

        // Pressing T, then running one frame, puts the player animator in the throw state.
        Host.Press(KeyCode.T);
        Host.Frame();
        Assert.Equal("throw", Get<Animator>("Player").state);
    }

    [Fact]
    public void SurvivalTimerCountsDownThenCompletesOnce()
    {
        Gameplay(0);
        // The countdown runs only once this flag is set.
        Game.isTimerStarted = true;
        Wait(1);
        // One second in, the text reads 59, so the countdown starts from 60.
        Assert.Equal("59", Get<Text>("TimerText").text);
        Wait(59.1f);
        Assert.True(Game.isSurvived);
        // The completed panel follows survival by about 3 s, and coins end at 400 + 5000 = 5400.
        Wait(3.1f);
        Assert.True(Shown("CompletedPanel"));
        Assert.Equal(5400, Coins);
    }

    [Fact]
    public void PowerTogglesActOnlyWithAllPowersCollected()
    {
        Gameplay(0);
        // Without PowersCollected, none of these toggles and not the delayed jump show a button.
        Game.ManageSwingButtons(true);
        Game.ManageRopeButtons(true);
        Game.ManagePistolButtons(true);
        Game.StartCoroutine(Game.JumpShow());
        Wait(1.4f);
        Assert.False(Shown("SwingBtn") || Shown("RopeBtn") || Shown("PistolBtn") || Shown("JumpBtn"));

        PlayerPrefs.SetString("PowersCollected", "true");
        Gameplay(0);
        Game.JumpHide();
        Assert.False(Shown("JumpBtn"));
        Game.StartCoroutine(Game.JumpShow());
        // JumpShow shows the button between 1.2 s and 1.4 s after it starts.
        Wait(1.2f);
        Assert.False(Shown("JumpBtn"));
        Wait(0.2f);
        Assert.True(Shown("JumpBtn"));
        // Passing false hides the three power buttons.
        Game.ManageSwingButtons(false);
        Game.ManageRopeButtons(false);
        Game.ManagePistolButtons(false);
        Assert.False(Shown("SwingBtn") || Shown("RopeBtn") || Shown("PistolBtn"));
    }

    [Fact]
    public void ThrowWebSpendsAShotUntilNoneAreLeft()
    {
        Gameplay(0);
        // One throw plays the throw animation and lowers the shot count from 10 to 9.
        Game.ThrowWebFunc();
        Assert.Equal("throw", Get<Animator>("Player").state);
        Assert.Equal("9", Get<Text>("WebAvailable").text);

        // With no shots left, a throw offers the GetWebShots panel and the stored count stays at
        // 0.
        PlayerPrefs.SetInt("webAvailable", 0);
        Game.ThrowWebFunc();
        Assert.True(Shown("GetWebShots"));
        Assert.Equal(0, PlayerPrefs.GetInt("webAvailable"));
    }

    [Fact]
    public void PauseResumeAndCloseProgress()
    {
        Gameplay(0);
        // Pause freezes time, shows the pause panel and prints an interstitial request, which
        // Printed captures.
        var output = Printed(() => Game.Pause());
        Assert.True(Time.timeScale < 1e-9f);
        Assert.True(Shown("PausePanel"));
        Assert.Contains("interstitial", output);
        Game.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));

        // closeProgress starts from an open progress panel, and it also requests an interstitial.
        Game.progressPanel.SetActive(true);
        Assert.Contains("interstitial", Printed(() => Game.closeProgress()));
        Assert.False(Shown("ProgressPanel"));
    }

    [Fact]
    public void RestartHomeAndNextLoadScenes()
    {
        Gameplay(0);
        // Kept so the test can show that Restart builds a new manager instead of reusing this one.
        var first = Game;
        // Pausing first shows that Restart sets the time scale back to 1.
        Game.Pause();
        Game.Restart();
        Host.Frame();
        Assert.Equal("SpiderWebGamePlay", Scene);
        Assert.True(Game && Game != first);
        Assert.Equal(1, Time.timeScale);

        // Home returns to MAINMENU within 0.1 s without opening mode selection, while Next below
        // opens mode selection directly.
        Game.Home();
        Wait(0.1f);
        Assert.Equal("MAINMENU", Scene);
        Assert.False(Shown("ModeSelection"));

        Gameplay(0);
        Game.Next();
        Wait(0.1f);
        Assert.True(Shown("ModeSelection"));
        Assert.False(Shown("PlayerSelection"));
    }

    [Fact]
    public void EnemyKilledPaysAndEnablesTheNextGangster()
    {
        Gameplay(0);
        // One kill pays 50 (400 → 450), shows the reward and enables only the next gangster.
        Game.EnemyKilled();
        Assert.Equal(450, Coins);
        Assert.True(Shown("CoinsAwarded"));
        Assert.True(Shown("Gangster1"));
        Assert.False(Shown("Gangster2"));
        Game.EnemyKilled();
        Game.EnemyKilled();
        Game.EnemyKilled();
        // After these four calls the counter reads 3, and coins reach 400 + 4 × 50 = 600.
        Assert.Equal(3, Game.gangstersKilled);
        Assert.Equal(600, Coins);
    }

    [Fact]
    public void PenaltyCostsFiftyAndFailsBelowZero()
    {
        Gameplay(0);
        // The penalty takes 50 coins, so 400 becomes 350.
        Game.penaltyApplied();
        Assert.Equal(350, Coins);
        Assert.True(Shown("PenaltyText"));

        // From 30 coins, DecrementScore also takes 50, leaving -20. Going below zero shows the
        // failed panel after about 4 s and hides the police.
        PlayerPrefs.SetInt("Coins", 30);
        Game.DecrementScore();
        Assert.Equal(-20, Coins);
        Wait(3.9f);
        Assert.False(Shown("FailedPanel"));
        Wait(0.2f);
        Assert.True(Shown("FailedPanel"));
        Assert.False(Shown("Police0"));
    }

    [Fact]
    public void IncrementSwingAndWebUpdateTheTexts()
    {
        Gameplay(0);
        // Both counters start at 10, so the texts read 15 and 12.
        Game.IncrementSwing(5);
        Game.IncrementWeb(2);
        Assert.Equal("15", Get<Text>("SwingAvailable").text);
        Assert.Equal("12", Get<Text>("WebAvailable").text);
    }

    [Fact]
    public void LevelCompletedPaysAtOnceAndShowsThePanelLater()
    {
        Gameplay(0);
        // The 5000 reward is added at once (400 → 5400), while the panel and an interstitial
        // follow about 3 s later.
        Game.LevelCompleted();
        Assert.Equal(5400, Coins);
        Wait(2.9f);
        Assert.False(Shown("CompletedPanel"));
        Assert.Contains("interstitial", Printed(() => Wait(0.2f)));
        Assert.True(Shown("CompletedPanel"));
        Assert.False(Shown("Police0"));

        // In the tutorial scene, TutorialCompleted shows the completed panel at once.
        Gameplay(0, "Tutorial");
        Game.TutorialCompleted();
        Assert.True(Shown("CompletedPanel"));
    }

    [Fact]
    public void UpdateStatsFillsTheBarsAndShowsTheBoss()
    {
        Gameplay(0);
        // One car fills the cars bar to 0.5, so that bar counts two cars. One car and one bike
        // together give 25 % overall.
        Game.carsDestroyed = 1;
        Game.bikesDestroyed = 1;
        Game.UpdateStats();
        Assert.Equal(0.5f, Get<Image>("CarsBar").fillAmount);
        Assert.Equal("25 %", Get<Text>("Progress").text);
        Assert.False(Shown("Boss"));

        // These counts bring the new progress text to 100 %, which reveals the boss.
        Game.carsDestroyed = 2;
        Game.civiliansKilled = 1;
        Game.gangstersKilled = 3;
        Game.policeKilled = 1;
        Game.UpdateStats();
        Assert.Equal("100 %", Get<Text>("ProgressNew").text);
        Assert.True(Shown("Boss"));
    }

    [Fact]
    public void WatchVideoAdRewardsOrOpensNoVideo()
    {
        Gameplay(0);
        // Each rewarded ad adds 10 web or 10 swing shots (10 → 20), or sets the player's health to
        // 1250.
        Game.WatchVideoAd("web");
        Game.WatchVideoAd("swing");
        Game.WatchVideoAd("health");
        Assert.Equal(20, PlayerPrefs.GetInt("webAvailable"));
        Assert.Equal(20, PlayerPrefs.GetInt("swingAvailable"));
        Assert.Equal(1250, Get<vThirdPersonController>("Player").currentHealth);
        Assert.True(Shown("Rewarded"));

        // With the rewarded video marked as not loaded, the call shows NoVideoPanel and grants
        // nothing. The finally block puts the flag back even if the call throws.
        AdsManagerCustom.instance.rewardedVideoLoaded = false;
        try
        {
            Game.WatchVideoAd("web");
        }
        finally
        {
            AdsManagerCustom.instance.rewardedVideoLoaded = true;
        }
        Assert.True(Shown("NoVideoPanel"));
        Assert.Equal(20, PlayerPrefs.GetInt("webAvailable"));
    }

    [Fact]
    public void PurchasesNeedTheCoins()
    {
        Gameplay(0);
        // 1000 is more than the 400 coins, so the RPG stays unpurchased. A price of 100 succeeds
        // and leaves 300.
        Game.purchaseRPG(1000);
        Assert.True(Shown("InsufficientCash"));
        Assert.Equal("", PlayerPrefs.GetString("RPGPurchased"));
        Game.purchaseRPG(100);
        Assert.Equal("true", PlayerPrefs.GetString("RPGPurchased"));
        Assert.True(Shown("Rewarded"));

        // At 300 coins the web purchase fails and nothing changes. From 600 coins it costs 500 and
        // adds 10 shots, leaving 100.
        Game.purchasePowerByCoins("web");
        Assert.Equal(300, Coins);
        Assert.Equal(10, PlayerPrefs.GetInt("webAvailable"));
        PlayerPrefs.SetInt("Coins", 600);
        Game.purchasePowerByCoins("web");
        Assert.Equal(100, Coins);
        Assert.Equal(20, PlayerPrefs.GetInt("webAvailable"));
    }

    [Fact]
    public void QuitTopsShotsUpToEight()
    {
        Gameplay(0);
        PlayerPrefs.SetInt("webAvailable", 3);
        PlayerPrefs.SetInt("swingAvailable", 12);
        // Quitting raises a web count below 8 up to 8 and leaves the larger swing count as it is.
        Host.Quit();
        Assert.Equal(8, PlayerPrefs.GetInt("webAvailable"));
        Assert.Equal(12, PlayerPrefs.GetInt("swingAvailable"));
    }

    [Fact]
    public void PoliceChaseTheTargetFrameByFrame()
    {
        Gameplay(0);
        var target = Find("Van");
        // Once enabled, the police agents take the target's current position as their destination
        // each frame, so moving the van to (7, 0, 3) shows up after one frame.
        Game.EnablePoliceCars(target);
        Host.Frame();
        target.transform.position = new Vector3(7, 0, 3);
        Host.Frame();
        Assert.Equal(7, Get<NavMeshAgent>("Police1").destination.x);
        Assert.Equal(3, Get<NavMeshAgent>("Police1").destination.z);

        // Disabling hides both police cars checked here.
        Game.DisablePoliceCars();
        Assert.False(Shown("Police0") || Shown("Police1"));
    }

    [Fact]
    public void CheckHealthOffersHealthOnce()
    {
        Gameplay(0);
        // At full health no offer appears. At 500 health the GetHealth panel shows, and once it is
        // dismissed it does not show again.
        Game.CheckHealth();
        Assert.False(Shown("GetHealth"));
        Get<vThirdPersonController>("Player").currentHealth = 500;
        Game.CheckHealth();
        Assert.True(Shown("GetHealth"));
        Game.getHealth.SetActive(false);
        Game.CheckHealth();
        Assert.False(Shown("GetHealth"));
    }
}
