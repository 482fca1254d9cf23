/*
 * Kills this civilian when something tagged Vehicle hits it at a rigidbody speed above 10 units
 * per second: it plays the attached audio and runs the death sequence.
 */
using UnityEngine;
using UnityEngine.AI;

public class CivilianAIControl : MonoBehaviour {

    /// <summary>
    /// Set at the end of Die so that later collisions do not replay the death.
    /// </summary>
    bool die;

	void OnCollisionEnter(Collision collision) {

        if (collision.collider.CompareTag("Vehicle"))
        {
            if (collision.rigidbody.velocity.magnitude > 10)
            {
                GetComponent<AudioSource>().Play();
                
                Die();
            }
        }
		
	}

    void Die()
    {
        if(!die)
        {

            GetComponent<Animator>().Play("Death");
            Destroy(GetComponent<npcIndividual>());
            GetComponent<NavMeshAgent>().isStopped = true;
            GetComponent<DestroyGameObject>().DestroyThisGameObject();
            die = true;
        }
        
    }
    
}
