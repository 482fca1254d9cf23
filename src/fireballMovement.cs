/*
 * Fireball that lives at most 3 seconds and can home onto RopeThrowingScript's hit point. On its
 * first collision it damages or destroys the struck object according to its tag, then destroys
 * itself.
 */
using UnityEngine;

public class fireballMovement : MonoBehaviour
{
    [HideInInspector]
    public Vector3 obj;
    [HideInInspector]
    public bool isAssigned;

    // Use this for initialization
    void Start()
    {
        obj = transform.position;
        Destroy(gameObject, 3f);
    }

    // Update is called once per frame
    void Update()
    {
        // Other code sets isAssigned. When it is true, the fireball moves 0.8 units per frame
        // toward the hit point, so its speed depends on frame rate.
        if (isAssigned)
        {
            transform.position = Vector3.MoveTowards(transform.position, RopeThrowingScript.instance.hit.point, 0.8f);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Civilians are removed through their DestroyGameObject component.
        if(collision.gameObject.tag == "CivilAgent")
        {
            MainManger.Instance.hit.Play();
            collision.gameObject.GetComponent<DestroyGameObject>().DestroyThisGameObject();
        }
        else if(collision.gameObject.tag == "AIVehicle" || collision.gameObject.tag == "Vehicle")
        {
            MainManger.Instance.explosion.Play();
            collision.gameObject.GetComponent<AIVehicle>().DestroyObj();
        }
        else if(collision.gameObject.tag == "Enemy")
        {
            MainManger.Instance.hit.Play();
            // Each hit takes 25 health from the enemy and plays a reaction, so an enemy with 100
            // health falls to four hits.
            collision.gameObject.GetComponent<Invector.vCharacterController.AI.vControlAIShooter>().currentHealth -= 25f;
            collision.gameObject.GetComponent<Animator>().Play("Big_From_Front");
        }
        else if(collision.gameObject.tag == "Human")
        {
            // A hit on a human applies a penalty. The body is stopped and untagged so later hits
            // skip it, and it is removed after 5 s.
            MainManger.Instance.hit.Play();
            MainManger.Instance.penaltyApplied();
            collision.gameObject.GetComponent<Animator>().Play("Death");
            collision.gameObject.GetComponent<Invector.vCharacterController.vCharacterStandalone>().currentHealth -= 100f;
            Destroy(collision.gameObject.GetComponent<npcIndividual>());
            collision.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
            collision.gameObject.tag = "Untagged";
            Destroy(collision.gameObject, 5f);
        }
        // Runs for every collision, whether or not a tag matched.
        Destroy(gameObject);
    }
}
