using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this adds no behaviour.
/// </summary>
public class GirlPartilceCollision : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
