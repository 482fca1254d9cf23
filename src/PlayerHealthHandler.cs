using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthHandler : MonoBehaviour
{
    Image healthItem;
    bool called;
    // Use this for initialization
    void Start()
    {
        called = false;
        healthItem = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // called makes the mission fail only once.
        if (healthItem.fillAmount <= 0 && !called)
        {
            called = true;
            MainManger.Instance.Failed();
        }
    }

    public void ReducePlayerHealth(float amount)
    {
        // Scaled by deltaTime, so amount is fill per second.
        healthItem.fillAmount -= amount * Time.deltaTime;
    }
}
