using UnityEngine;

public class golaMovement : MonoBehaviour
{
    GameObject PlayerHealth;
    public GameObject golahitEffect;
    // Use this for initialization
    void Start()
    {
        // Looked up by name once, so an object named phealth with PlayerHealthHandler must exist.
        PlayerHealth = GameObject.Find("phealth");
        Destroy(this.gameObject, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 120 local units per second, so about 120 units over the 1 s lifetime.
        this.transform.Translate(Vector3.forward * 120 * Time.deltaTime);

    }

    private void OnParticleCollision(GameObject other)
    {
        print(other.GetComponent<Collider>().gameObject.name);
        if (other.GetComponent<Collider>().gameObject.CompareTag("Player"))
        {
            PlayerHealth.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(5);
            Instantiate(golahitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);
        }

        Destroy(this.gameObject);
    }
}
