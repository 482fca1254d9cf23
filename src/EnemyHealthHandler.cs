/*
 * Uses the Image's fill amount as the enemy health bar. At zero it sets enemyDead, and 5 seconds
 * later it shows the level-completed and congratulation panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthHandler : MonoBehaviour
{
    Image healthItem;
    public static bool enemyDead;
    public GameObject LevelCompleted, CongratulationPanel;
    /// <summary>
    /// Stops the zero-health check from scheduling LevelCompletedFunction more than once.
    /// </summary>
    bool called;
    // Use this for initialization
    void Start()
    {
        enemyDead = false;
        called = false;
        healthItem = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (healthItem.fillAmount <= 0 && !called)
        {
            called = true;
            enemyDead = true;
            Invoke("LevelCompletedFunction", 5f);
        }
    }

    void LevelCompletedFunction()
    {
        LevelCompleted.SetActive(true);
        CongratulationPanel.SetActive(true);
    }
    /// <summary>
    /// Scaled by deltaTime, so amount acts per second when this is called every frame. At 60 fps,
    /// 0.6 removes 0.01 per call.
    /// </summary>
    public void ReduceHealth(float amount)
    {
        healthItem.fillAmount -= amount * Time.deltaTime;
    }
}
