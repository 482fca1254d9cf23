/*
 * Runs one gameplay mission. On load it takes the player material and mission from static menu
 * choices, places the player and turns on that mission's objects. During play it counts kills
 * against the mission's targets, fills the progress sliders and turns on the boss once every
 * target is met. Coins and the web and swing shot counts live in PlayerPrefs, which is how the
 * menu and gameplay scenes share them. Completion, failure and scene changes go through panels,
 * and most of these steps also request an interstitial ad. Other scripts reach the manager through
 * the static Instance.
 */
using Invector.vCharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainManger : MonoBehaviour
{
    public GameObject Players;
    public GameObject PausePanel, completedPanel, failedPanel, noVideoPanel, insufficientCash, rewarded, objectivePanel, progressPanel, weaponsBg, rpgPurchase;
    /// <summary>
    /// Next sets this flag. The main menu's Start reads and clears it, then opens mode selection
    /// directly instead of player selection.
    /// </summary>
    public static bool isNext = false;

    public string[] objectiveText;

    /// <summary>
    /// Assigned in Awake only when empty. A reference left over from an earlier scene load counts
    /// as null under Unity's destroyed-object check, so it is replaced.
    /// </summary>
    public static MainManger Instance;
    public Text ObjText;

    public Text progressText;
    public Text progressTextNew;

    public Text swingAvail, webAvail, coinsText;

    public Material destroyedMaterial;

    [Space(10)]
    [Header("Players Selection")]
    public SkinnedMeshRenderer playerBody;
    public Material[] playerMats;

    //player abilities/////////
    [Header("Watch Video Panels")]
    public GameObject getSwing;
    public GameObject getHealth;
    public GameObject getWebShots;

    [Space(10)]
    [Header("Web Parameters")]
    public Button webThrowBtn;
    public GameObject[] ropeHide, swingHide, jumpHide, pistolBtns;

    [Space(10)]
    [Header("Mission Parameters")]
    public Mission[] missions;
    public GameObject[] MissionObjects;
    public StatsSliders statsSliders;
    public GameObject penaltyText,coinsAwarded;


    public GameObject infoBtn;

    /// <summary>
    /// Only gangstersKilled is raised in this class, by EnemyKilled. UpdateStats compares all five
    /// counters against the current mission's targets.
    /// </summary>
    [HideInInspector]
    public int carsDestroyed = 0;
    [HideInInspector]
    public int bikesDestroyed = 0;
    [HideInInspector]
    public int civiliansKilled = 0;
    [HideInInspector]
    public int gangstersKilled = 0;
    [HideInInspector]
    public int policeKilled = 0;

    /// <summary>
    /// Copied from MainMenuHandler.missionNum in Awake. It picks the mission entry that supplies
    /// the targets, the spawn point, the gangsters and the boss.
    /// </summary>
    int missionIndex;
    int enemyKilled;
    bool called = false;


    public AudioSource explosion, hit, pull, spiderWeb;

    public Button throwRope;

    public carFollowingScript[] policeCars;

    /// <summary>
    /// Seconds left in a survival countdown. Update only decrements it once isTimerStarted has been
    /// set.
    /// </summary>
    public float timeToSurvive;
    [HideInInspector]
    public bool isTimerStarted, isSurvived;

    public Text timerText;
    public GameObject heliDestination;

    vThirdPersonController playerController;

    float percentage;

    private void Awake()
    {
        // Time.timeScale is global and Pause leaves it near zero, so a reload from the pause panel
        // would otherwise start the scene frozen.
        Time.timeScale = 1;
        if (Instance == null)
        {
            Instance = this;
        }
        // PlayerSelection.playerIndex must be a valid index into playerMats.
        playerBody.material = playerMats[PlayerSelection.playerIndex];
        missionIndex = MainMenuHandler.missionNum;
        UpdateSwing_Web();
        // Invoke runs on scaled time, so the rope button unlocks after 300 seconds of unpaused
        // play.
        Invoke("EnableRopeBtn", 300);

        // With powers collected, the mission object is turned on immediately. Otherwise a
        // zero-second coroutine turns it on after a yield rather than inside Awake.
        if (PlayerPrefs.GetString("PowersCollected").Equals("true"))
        {
            MissionObjects[MainMenuHandler.missionNum].SetActive(true);
        }
        else
        {
            StartCoroutine(HandleGameObjectAfterTime(MissionObjects[MainMenuHandler.missionNum], 0, true));
        }

        // objectiveText and MissionObjects are both indexed by the menu's mission number, so each
        // needs an entry for every selectable mission.
        ObjText.text = objectiveText[MainMenuHandler.missionNum];

        //infobtn visible?
        if (MainMenuHandler.missionNum > 0)
        {
            infoBtn.SetActive(false);
        }

        GameControl.driving = false;
    }

    IEnumerator HandleGameObjectAfterTime(GameObject obj, float time, bool status)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(status);
    }

    void Start()
    {
        Players.transform.position = missions[missionIndex].playerPosition.position;
        playerController = Players.GetComponent<vThirdPersonController>();
    }

    void Update()
    {
        // The T key plays the throw animation directly, without spending a web shot the way
        // ThrowWebFunc does.
        if (Input.GetKeyDown(KeyCode.T))
        {
            Players.GetComponent<Animator>().Play("throw");
        }
        coinsText.text = PlayerPrefs.GetInt("Coins").ToString("F0");

        // "F0" rounds the display, so 4.6 seconds left shows "5". At zero, LevelCompleted runs a
        // single time because isTimerStarted is cleared in the same frame.
        if (isTimerStarted && timeToSurvive > 0)
        {
            timeToSurvive -= Time.deltaTime;
            timerText.transform.parent.gameObject.SetActive(true);
            timerText.text = timeToSurvive.ToString("F0");
        }
        else if (isTimerStarted && timeToSurvive <= 0)
        {
            LevelCompleted();
            isSurvived = true;
            isTimerStarted = false;
        }
    }

    void EnableRopeBtn()
    {
        throwRope.interactable = true;

        Image tempImage = throwRope.GetComponent<Image>();
        var tempColor = tempImage.color;
        tempColor.a = 255;
        tempImage.color = tempColor;
    }

    public void JumpHide()
    {
        if (PlayerPrefs.GetString("PowersCollected") == "true")
        {
            for (int i = 0; i < jumpHide.Length; i++)
            {
                jumpHide[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// This method and ManageRopeButtons act on Instance's arrays rather than this. Like the other
    /// button helpers, they do nothing unless "PowersCollected" is "true".
    /// </summary>
    public void ManageSwingButtons(bool value)
    {
        if (PlayerPrefs.GetString("PowersCollected").Equals("true"))
        {
            for (int i = 0; i < Instance.swingHide.Length; i++)
            {
                Instance.swingHide[i].SetActive(value);
            }
        }
    }
    public void ManageRopeButtons(bool value)
    {
        if (PlayerPrefs.GetString("PowersCollected").Equals("true"))
        {
            for (int i = 0; i < Instance.ropeHide.Length; i++)
            {
                Instance.ropeHide[i].SetActive(value);
            }
        }
    }
    /// <summary>
    /// Must be started with StartCoroutine. It brings the jump buttons back 1.3 seconds after
    /// JumpHide hid them.
    /// </summary>
    public IEnumerator JumpShow()
    {
        yield return new WaitForSeconds(1.3f);
        if (PlayerPrefs.GetString("PowersCollected") == "true")
            for (int i = 0; i < jumpHide.Length; i++)
            {
                jumpHide[i].SetActive(true);
            }
    }

    public void ManagePistolButtons(bool val)
    {
        if (PlayerPrefs.GetString("PowersCollected").Equals("true"))
        {
            for (int i = 0; i < pistolBtns.Length; i++)
            {
                pistolBtns[i].SetActive(val);
            }
        }
    }

    /// <summary>
    /// Each throw spends one stored web shot. With none left, the panel offering more shots opens
    /// instead.
    /// </summary>
    public void ThrowWebFunc()
    {
        if (PlayerPrefs.GetInt("webAvailable") > 0)
        {
            Players.GetComponent<Animator>().Play("throw");
            PlayerPrefs.SetInt("webAvailable", PlayerPrefs.GetInt("webAvailable") - 1);
            Instance.UpdateSwing_Web();
        }
        else
        {
            getWebShots.SetActive(true);
        }
    }

    public void Pause()
    {
        // Scales game time to nearly zero rather than exactly zero, while Update keeps running
        // every frame.
        Time.timeScale = 0.00000000001f;
        PausePanel.SetActive(true);
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }

    public void Resume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }
    public void Home()
    {
        SceneManager.LoadScene("MAINMENU");
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }
    public void Next()
    {
        isNext = true;
        SceneManager.LoadScene("MAINMENU");
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }


    /// <summary>
    /// Awards 50 coins, raises the gangster count (capped at the target) and then turns on the next
    /// gangster by the new count. For example, with a target of 3, the first kill turns on
    /// gangsters[1] and the third kill turns on none. The gangsters array therefore needs at least
    /// gangstersToKill entries.
    /// </summary>
    public void EnemyKilled()
    {
        IncrementScore(50);
        if (gangstersKilled < missions[missionIndex].gangstersToKill)
        {
            gangstersKilled++;
        }
        UpdateStats();
        if (gangstersKilled < missions[missionIndex].gangstersToKill)
        {
            missions[missionIndex].gangsters[gangstersKilled].SetActive(true);
        }
    }

    public void penaltyApplied()
    {
        print("civilian Killed");
        DecrementScore();
    }
    public void IncrementScore(int score)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + score);
        coinsAwarded.SetActive(true);
    }
    /// <summary>
    /// Takes 50 coins and fails the mission if the balance goes negative. For example, 30 coins
    /// drop to -20 and the failure panel appears 4 seconds later.
    /// </summary>
    public void DecrementScore()
    {
        penaltyText.SetActive(true);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 50);
        if (PlayerPrefs.GetInt("Coins") < 0)
        {
            Failed();
        }
    }


    public void IncrementSwing(int num)
    {
        PlayerPrefs.SetInt("swingAvailable", PlayerPrefs.GetInt("swingAvailable") + num);
        UpdateSwing_Web();
    }

    public void IncrementWeb(int num)
    {
        PlayerPrefs.SetInt("webAvailable", PlayerPrefs.GetInt("webAvailable") + num);
        UpdateSwing_Web();
    }

    /// <summary>
    /// Refreshes both shot counters from PlayerPrefs. Every change to the counts calls this to keep
    /// the text in step.
    /// </summary>
    public void UpdateSwing_Web()
    {
        swingAvail.text = PlayerPrefs.GetInt("swingAvailable").ToString("F0");
        webAvail.text = PlayerPrefs.GetInt("webAvailable").ToString("F0");
    }

    public void LevelCompleted()
    {
        StartCoroutine(Completed());
    }

    public void TutorialCompleted()
    {
        completedPanel.SetActive(true);
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }

    /// <summary>
    /// The 5000 coins are added at once. The panel appears and the police cars are removed only
    /// after 3 seconds.
    /// </summary>
    IEnumerator Completed()
    {
        IncrementScore(5000);
        yield return new WaitForSeconds(3);
        completedPanel.SetActive(true);
        DisablePoliceCars();
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }

    public void Failed()
    {
        StartCoroutine(failWait());
    }

    IEnumerator failWait()
    {
        yield return new WaitForSeconds(4);
        failedPanel.SetActive(true);
        DisablePoliceCars();
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }

    /// <summary>
    /// Each slider shows killed divided by target. The progress slider divides the combined count
    /// by the combined targets: 3 done out of a total target of 10 gives 0.3, shown as "30 %".
    /// </summary>
    public void UpdateStats()
    {
        statsSliders.carsSlider.fillAmount = (float)carsDestroyed/ missions[missionIndex].carsToDestroy;
        statsSliders.bikesSlider.fillAmount = (float)bikesDestroyed / missions[missionIndex].bikesToDestroy;
        statsSliders.civiliansSlider.fillAmount = (float)civiliansKilled / missions[missionIndex].civiliansToKill;
        statsSliders.gangsterSlider.fillAmount = (float)gangstersKilled / missions[missionIndex].gangstersToKill;
        statsSliders.policeSlider.fillAmount = (float)policeKilled / missions[missionIndex].policeToKill;

        statsSliders.progressSlider.fillAmount = (float)(carsDestroyed + bikesDestroyed + civiliansKilled + gangstersKilled + policeKilled) / (missions[missionIndex].carsToDestroy + missions[missionIndex].bikesToDestroy +
             missions[missionIndex].civiliansToKill + missions[missionIndex].gangstersToKill + missions[missionIndex].policeToKill);

        percentage = statsSliders.progressSlider.fillAmount * 100;
        progressText.text = percentage.ToString("F0") + " %";
        progressTextNew.text = percentage.ToString("F0") + " %";

        // The boss appears only when all five counters have reached their targets. Because this
        // runs on every UpdateStats call, it can set the boss active repeatedly.
        if(carsDestroyed >= missions[missionIndex].carsToDestroy && bikesDestroyed >= missions[missionIndex].bikesToDestroy &&
            civiliansKilled >= missions[missionIndex].civiliansToKill && gangstersKilled >= missions[missionIndex].gangstersToKill &&
            policeKilled >= missions[missionIndex].policeToKill)
        {
            missions[missionIndex].Boss.SetActive(true);
        }
    }

    void showProgress()
    {
        progressPanel.SetActive(true);
    }

    public void closeProgress()
    {
        progressPanel.SetActive(false);
        AdsManagerCustom.instance.ShowUnityInterstitialAd();
    }

    /// <summary>
    /// The lambda captures name, so the reward granted after the video matches the button that
    /// asked for it. If no video can be shown, the no-video panel opens.
    /// </summary>
    public void WatchVideoAd(string name)
    {
        if (AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(() => { videoReward(name); }))
        {
            return;
        }

        if (!AdsManagerCustom.instance.ShowUnityAds_RewardedVideo(() => { videoReward(name); }))
        {
            noVideoPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Grants 10 web shots, 10 swing shots or 250 health, depending on name. Other names grant
    /// nothing but still show the rewarded panel.
    /// </summary>
    void videoReward(string name)
    {
        print("rewarded");
        if (name.Equals("web"))
        {
            IncrementWeb(10);
        }
        else if (name.Equals("swing"))
        {
            IncrementSwing(10);
        }
        else if (name.Equals("health"))
        {
            Players.GetComponent<vThirdPersonController>().currentHealth += 250;
        }
        rewarded.SetActive(true);
    }

    /// <summary>
    /// Costs a flat 500 coins: 730 coins buy one pack and leave 230. Below 500, the
    /// insufficient-cash panel opens and nothing changes.
    /// </summary>
    public void purchasePowerByCoins(string name)
    {
        if (PlayerPrefs.GetInt("Coins") >= 500)
        {
            if (name.Equals("web"))
            {
                IncrementWeb(10);
            }
            else if (name.Equals("swing"))
            {
                IncrementSwing(10);
            }
            else if (name.Equals("health"))
            {
                Players.GetComponent<vThirdPersonController>().currentHealth += 250;
            }
            rewarded.SetActive(true);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 500);
        }
        else
        {
            insufficientCash.SetActive(true);
        }
    }

    /// <summary>
    /// Records the purchase as the "RPGPurchased" string in PlayerPrefs and deducts the given
    /// price.
    /// </summary>
    public void purchaseRPG(int price)
    {
        if (PlayerPrefs.GetInt("Coins") >= price)
        {
            PlayerPrefs.SetString("RPGPurchased", "true");
            rewarded.SetActive(true);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - price);
        }
        else
        {
            insufficientCash.SetActive(true);
        }
    }

    /// <summary>
    /// Tops both shot counts up to a floor of 8 on quit: 3 becomes 8, while 12 stays 12.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (PlayerPrefs.GetInt("webAvailable") <= 8)
        {
            PlayerPrefs.SetInt("webAvailable", 8);
        }
        if (PlayerPrefs.GetInt("swingAvailable") <= 8)
        {
            PlayerPrefs.SetInt("swingAvailable", 8);
        }
    }

    /// <summary>
    /// Points every police car at the given object and enables its follow component.
    /// DisablePoliceCars later deactivates the whole car objects.
    /// </summary>
    public void EnablePoliceCars(GameObject obj)
    {
        for (int i = 0; i < policeCars.Length; i++)
        {
            policeCars[i].target = obj;
            policeCars[i].enabled = true;
        }
    }

    public void DisablePoliceCars()
    {
        for (int i = 0; i < policeCars.Length; i++)
        {
            policeCars[i].gameObject.SetActive(false);
        }
    }

    bool isTen, isFifty, isHealthGiven;
    /// <summary>
    /// Opens the health offer the first time health falls to 500 or below. isHealthGiven keeps it
    /// from reopening for the rest of the scene.
    /// </summary>
    public void CheckHealth()
    {
        if (playerController.currentHealth <= 500 && !isHealthGiven)
        {
            getHealth.SetActive(true);
            isHealthGiven = true;
        }
    }

}
