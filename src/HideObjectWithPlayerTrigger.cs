/*
 * Deactivates this object when a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class HideObjectWithPlayerTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            gameObject.SetActive(false);
        }
    }
}
