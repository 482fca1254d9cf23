/*
 * On each enable, snaps the Image to full alpha, fades it toward 0.1 over 3 s, and deactivates the
 * object after 2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class fadeOutScript : MonoBehaviour
{
    void OnEnable()
    {
        // A zero duration makes this instant, so each fade starts opaque.
        GetComponent<Image>().CrossFadeAlpha(1, 0f, true);
        GetComponent<Image>().CrossFadeAlpha(0.1f, 3f, true);
        Invoke("disable", 2f);
    }

    void disable()
    {
        gameObject.SetActive(false);
    }
}
