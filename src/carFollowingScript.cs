using UnityEngine;
using UnityEngine.AI;

public class carFollowingScript : MonoBehaviour
{
    /// <summary>
    /// Hidden in the Inspector, so it must be assigned from code before the first Update.
    /// </summary>
    [HideInInspector]
    public GameObject target;
    NavMeshAgent agent;

	// Use this for initialization
	void Start ()
    {
        agent = GetComponent<NavMeshAgent>();	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Re-pathed every frame so the car keeps chasing a moving target.
        agent.SetDestination(target.transform.position);
        transform.LookAt(target.transform.position);
	}
}
