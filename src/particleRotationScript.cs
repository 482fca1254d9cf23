using UnityEngine;

public class particleRotationScript : MonoBehaviour
{
    /// <summary>
    /// Degrees per frame around local Z, so speed follows frame rate: 2 at 60 fps is 120 degrees a
    /// second.
    /// </summary>
    public float i;

    // Start is called before the first frame update
    void Start()
    {    
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0.0f, 0.0f, i);
    }
}
