/*
 * Damages the player when this object's particles hit them. Each collision with a Player-tagged
 * object takes 1 health through the handler found on "phealth" and spawns a hit effect 7 units
 * above the player.
 */
using UnityEngine;

public class particleCollisionScript : MonoBehaviour
{
    private GameObject PlayerHealth;
    public GameObject HitEffect;

    // Start is called before the first frame update
    void Start()
    {
        // Finds the object named "phealth" by name once. It must exist when Start runs.
        PlayerHealth = GameObject.Find("phealth");
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Player")
        {
            PlayerHealth.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(1f);
            Instantiate(HitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 7, other.transform.position.z), Quaternion.identity);
            print("the player is hitting by particles");
        }
    }
}
