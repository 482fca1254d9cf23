/*
 * Tracks which powers are unlocked and shows each unlock in a message panel. Each power has a
 * PlayerPrefs flag "collectPower"+index, and "PowersCollected" marks that all are unlocked. Start
 * restores buttons from these flags and removes pickups already taken, and in early missions it
 * schedules timed awards. CollectPower pickups report through the static instance into
 * powerCollected.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectPowerManager : MonoBehaviour {
    public GameObject[] powersBtns;
    public GameObject collectPowerPanel, getOutCarPanel, powersParent;
    public Text collectPowerText;
    public string[] collectStatements;
    /// <summary>
    /// Assigned in Start; CollectPower reaches the manager through this.
    /// </summary>
    public static CollectPowerManager instance;
    /// <summary>
    /// Counts only pickups collected since this load and starts at zero, whatever flags were
    /// restored from PlayerPrefs.
    /// </summary>
    int powersCollected;
	// Use this for initialization
	void Start ()
    {
        instance = this;
        // If every power was unlocked earlier, all buttons are shown and the pickups are hidden.
        if (PlayerPrefs.GetString("PowersCollected").Equals("true"))
        {
            for (int i = 0; i < powersBtns.Length; i++)
            {
                powersBtns[i].SetActive(true);
            }
            powersParent.SetActive(false);
        }
        else
       if (MainMenuHandler.missionNum < 1)
        
        {
            powersParent.SetActive(true);
            // Runs only below mission 1 when powers are not all unlocked. It awards the pistol
            // after 180 s, the fireball after 240 s and all powers after 480 s, all counted from
            // Start.
            Invoke("checkPistol", 180f);
            Invoke("checkFireBall", 240f);
            Invoke("giveAllPowers", 480f);
        }

        

        // Runs after the branch above, so mission 2 hides every button and destroys the pickups
        // even when the saved flag is set.
        if(MainMenuHandler.missionNum==2)
        {
            for (int i = 0; i < powersBtns.Length; i++)
            {
                powersBtns[i].SetActive(false);
            }
            Destroy(powersParent);
        }
        // Child i of powersParent is matched with button i and flag collectPower i, so their
        // orders must line up. Destroy takes effect at the end of the frame, so childCount and
        // indices stay fixed during the loop.
        for (int i = 0; i < powersParent.transform.childCount; i++)
        {
            if(PlayerPrefs.GetInt("collectPower"+i)==1)
            {
                powersBtns[i].SetActive(true);
                Destroy(powersParent.transform.GetChild(i).gameObject);
            }
        }
	
	}

    /// <summary>
    /// Unless button 4 is already shown, awards the pistol, saves its flag and destroys the pickup
    /// whose powerIndex is 4, which is not necessarily child 4.
    /// </summary>
    void checkPistol()
    {
        if (!powersBtns[4].activeSelf)
        {
            powersBtns[4].SetActive(true);
            collectPowerPanel.SetActive(true);
            collectPowerText.text = "Pistol Awarded";
            PlayerPrefs.SetInt("collectPower" + 4, 1);

            for (int i = 0; i < powersParent.transform.childCount; i++)
            {
                if (powersParent.transform.GetChild(i).GetComponent<CollectPower>().powerIndex == 4)
                {
                    Destroy(powersParent.transform.GetChild(i).gameObject);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same as checkPistol, for the fireball on button 1.
    /// </summary>
    void checkFireBall()
    {
        if (!powersBtns[1].activeSelf)
        {
            powersBtns[1].SetActive(true);
            collectPowerPanel.SetActive(true);
            collectPowerText.text = "Fireball Shooting is unlocked";
            PlayerPrefs.SetInt("collectPower" + 1, 1);

            for (int i = 0; i < powersParent.transform.childCount; i++)
            {
                if (powersParent.transform.GetChild(i).GetComponent<CollectPower>().powerIndex == 1)
                {
                    Destroy(powersParent.transform.GetChild(i).gameObject);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Saves the all-powers flag first. If any button is still hidden, it shows every button and
    /// the message and destroys all pickups, and the break stops after the first hidden one.
    /// </summary>
    void giveAllPowers()
    {
        PlayerPrefs.SetString("PowersCollected", "true");
        for (int i = 0; i < powersBtns.Length; i++)
        {
            if(!powersBtns[i].activeSelf)
            {
                for (int j = 0; j < powersBtns.Length; j++)
                {
                    powersBtns[j].SetActive(true);
                }
                collectPowerPanel.SetActive(true);
                collectPowerText.text = "Congrats, All powers are Unlocked";
                Destroy(powersParent);
                break;
            }
        }
    }

    /// <summary>
    /// Index picks the button, the statement and the saved flag. Example: with 5 buttons, the fifth
    /// pickup this session makes powersCollected 5, and the statement is replaced by the summary
    /// text.
    /// </summary>
    public void powerCollected(int index)
    {  
        powersBtns[index].SetActive(true);
        collectPowerText.text = collectStatements[index];
        collectPowerPanel.SetActive(true);
        powersCollected++;
        PlayerPrefs.SetInt("collectPower" + index, 1);
        if (powersCollected == powersBtns.Length)
        {
            PlayerPrefs.SetString("PowersCollected", "true");
            collectPowerPanel.SetActive(true);
            collectPowerText.text = "All Powers Collected";
        }
    }
}
