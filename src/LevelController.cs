using UnityEngine;

public class LevelController : MonoBehaviour {

    /// <summary>
    /// Filled in the Inspector, but nothing in this class reads it.
    /// </summary>
    public GameObject[] LevelEnemies;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
