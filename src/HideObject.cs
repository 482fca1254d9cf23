/*
 * Deactivates this object time seconds after each enable.
 */
using UnityEngine;

public class HideObject : MonoBehaviour
{
    public float time;
    private void OnEnable()
    {
        Invoke("Hide", time);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
