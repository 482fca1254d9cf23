using UnityEngine;


//Mission Class to get data in it
[System.Serializable]
public class Mission
{
    //all numeric data will go in it
    public float carsToDestroy, bikesToDestroy, civiliansToKill, gangstersToKill,policeToKill;

    //position and rotation of player
    public Transform playerPosition;

    //for boss data
    public GameObject Boss;

    //enemies this array will store the gangsters for mission accomplish state
    public GameObject[] gangsters;

}
