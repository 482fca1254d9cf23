using UnityEngine;

//Level complete script will handle the state when mission is completed

public class LevelCompleteScript : MonoBehaviour
{

	//this is final function(when mission completed)
	public void LevelCompleted()
    {
        // Forwards to the MainManger singleton, which must exist in the scene.
        MainManger.Instance.LevelCompleted();
    }

}
