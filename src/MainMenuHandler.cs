/*
 * Drives the main menu. It grants a one-time starter bundle, marks which modes are unlocked, sells
 * mode unlocks for coins, and loads the tutorial or gameplay scene after a short delay. The chosen
 * mode goes into the static missionNum, which the gameplay manager reads on load. Coins, unlock
 * flags and shot counts sit in PlayerPrefs keys shared with that scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
    /// <summary>
    /// Set by SelectMode just before the gameplay scene loads, and read by MainManger.Awake as the
    /// mission index.
    /// </summary>
    public static int missionNum;
    public GameObject PlayerSelection, ModeSelection, LoadingPanel, rewarded, modeUnlockPanel, insufficientCoins, successfullyPurchased, firstTimeReward;
    public Button[] LevelButtons;
    AudioSource buttonSound;
    public Text coinsText;
    public static MainMenuHandler instance;
    int selectedMode;

    private void Awake()
    {
        instance = this;
        Time.timeScale = 1;

        // The "Awarded" flag makes the 400 coins and 10 swing and 10 web shots a one-time grant.
        // Reset clears it, so the grant repeats on the next load.
        if (!PlayerPrefs.GetString("Awarded").Equals("true"))
        {
            PlayerPrefs.SetString("Awarded", "true");
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 400);
            PlayerPrefs.SetInt("swingAvailable", 10);
            PlayerPrefs.SetInt("webAvailable", 10);
            firstTimeReward.SetActive(true);
        }
    }

    public void Reset()
    {
        PlayerPrefs.DeleteAll();        
    }

    private void Start()
    {
        buttonSound = GetComponent<AudioSource>();

        // Mode 0 is marked unlocked on every start, so the first mode never needs buying.
        PlayerPrefs.SetInt("UnlockMode0", 1);

        UpdateModes();

        // Returning from a finished mission through Next skips player selection and opens mode
        // selection.
        if (MainManger.isNext)
        {
            MainManger.isNext = false;     
            PlayerSelection.SetActive(false);
            ModeSelection.SetActive(true);
        }

        GameControl.driving = false;

        Invoke("showBanner", 3f);

    }

    void showBanner()
    {
        AdsManagerCustom.instance.ShowBanner();
    }

    void Update()
    {
        coinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    void UpdateModes()
    {
        for(int i=0;i <= LevelButtons.Length; i++)
        {
            // Unlocked modes have the first child of their button hidden.
            if (PlayerPrefs.GetInt("UnlockMode" + i) == 1)
            {
                LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        modeUnlockPanel.SetActive(false);
    }


    public void selectionback()
    {
        PlayerSelection.SetActive(false);
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }

    public void Play()
    {
        PlayerSelection.SetActive(true);
        buttonSound.Play();
    }

    public void Training()
    {
        LoadingPanel.SetActive(true);
        StartCoroutine(loadScene("Tutorial"));
    }

    public void Back()
    {
        PlayerSelection.SetActive(false);        
        buttonSound.Play();
        AdsManagerCustom.instance.ShowUnityInterstitialAd();        
    }

    /// <summary>
    /// selectedMode holds the chosen mode for UnlockMode. Turning the panel off and on re-runs its
    /// OnEnable.
    /// </summary>
    public void SelectMode(int index)
    {
        selectedMode = index;

        if (PlayerPrefs.GetInt("UnlockMode" + index) == 1)
        {
            missionNum = index;
            LoadingPanel.SetActive(true);
            buttonSound.Play();
            StartCoroutine(loadScene("SpiderWebGamePlay"));
        }

        modeUnlockPanel.SetActive(false);
        modeUnlockPanel.SetActive(true);
    }

    /// <summary>
    /// Unlocking costs 5000 coins: 6200 leaves 1200. It applies to the mode most recently passed to
    /// SelectMode.
    /// </summary>
    public void UnlockMode()
    {
        if (PlayerPrefs.GetInt("Coins") >= 5000)
        {
            PlayerPrefs.SetInt("UnlockMode" + selectedMode, 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 5000);
            successfullyPurchased.SetActive(true);
        }
        else
        {
            insufficientCoins.SetActive(true);
        }
        UpdateModes();
    }

    IEnumerator loadScene(string name)
    {
        // The two-second wait uses scaled time, which Awake has set to 1.
        yield return new WaitForSeconds(2);
        SceneManager.LoadSceneAsync(name);
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }
    public void modeBack()
    {
        PlayerSelection.SetActive(true);
        ModeSelection.SetActive(false);
    }

    public void WatchVideo()
    {
        if (AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(() => { OnRewardedVideoCallBack(); }))
        {
            return;
        }

        AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(() => { OnRewardedVideoCallBack(); });
    }

    void OnRewardedVideoCallBack()
    {
        // PlayerPrefs.Save writes the 300-coin reward to disk straight away instead of waiting for
        // a later save.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 300);
        PlayerPrefs.Save();
        rewarded.SetActive(true);
    }


}
