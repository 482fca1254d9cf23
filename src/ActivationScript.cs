using UnityEngine;

public class ActivationScript : MonoBehaviour
{
    /// <summary>
    /// Static flag shared by every instance: each Start clears it and a player entering any trigger
    /// sets it.
    /// </summary>
    public static bool isActivated;
    // Use this for initialization
    void Start()
    {
        isActivated = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            print("Activated");
            isActivated = true;
        }
    }
}
