using UnityEngine;

public class RopeThrowingScript : MonoBehaviour
{
    public static RopeThrowingScript instance;
    /// <summary>
    /// The aim point: fireballs fly to hit.point.
    /// </summary>
    public RaycastHit hit;
    public GameObject fireball;

    void Awake()
    {
        instance = this;
    }

    public void ShootFireball()
    {
        Physics.Raycast(transform.position, transform.forward, out hit);
        Instantiate(fireball, transform.position, Quaternion.identity).GetComponent<fireballMovement>().isAssigned = true;
    }
}
