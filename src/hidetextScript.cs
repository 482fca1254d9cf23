using UnityEngine;
using UnityEngine.UI;

public class hidetextScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Fades to transparent over 4 s in scaled time, so a zero timeScale stalls it.
        GetComponent<Text>().CrossFadeAlpha(0, 4f, false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
