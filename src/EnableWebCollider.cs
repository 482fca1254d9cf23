/*
 * Turns on root's BoxCollider when EnableCollider is called.
 */
using UnityEngine;

public class EnableWebCollider : MonoBehaviour {
    public GameObject root;
	
    public void EnableCollider()
    {
        root.GetComponent<BoxCollider>().enabled = true;
    }
	
}
