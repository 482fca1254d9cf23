using UnityEngine;

public class civilaian1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Jumps the Animator straight into the Walk state without blending.
    /// </summary>
    public void OnEndReachedFunction()
    {
        GetComponent<Animator>().Play("Walk");
    }
}
