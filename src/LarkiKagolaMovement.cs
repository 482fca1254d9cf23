/*
 * Projectile that flies forward 120 units per second. When its particles hit an object tagged
 * Enemy, it plays that enemy's hit animation, lowers the shared enemy health bar and spawns a hit
 * effect.
 */
using UnityEngine;

public class LarkiKagolaMovement : MonoBehaviour
{
    GameObject enemyHealth;
    public GameObject hitEffect;
    // Use this for initialization
    void Start()
    {
        // Looked up once by name. Hits need an object named enemyhealth carrying
        // EnemyHealthHandler.
        enemyHealth = GameObject.Find("enemyhealth");
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(Vector3.forward * 120 * Time.deltaTime);
    }

    private void OnParticleCollision(GameObject other)
    {
        print(other.name);

        if (other.CompareTag("Enemy"))
        {
            other.GetComponent<Animator>().Play("hit");
            enemyHealth.GetComponent<EnemyHealthHandler>().ReduceHealth(0.6f);
            // Places the effect 5 units above the enemy's position.
            Instantiate(hitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);
        }

    }
}
