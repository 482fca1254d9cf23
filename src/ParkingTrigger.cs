using UnityEngine;

public class ParkingTrigger : MonoBehaviour
{
    void Start()
    {
        // SetParent(null) keeps the world position, so the trigger stops following its former
        // parent.
        transform.SetParent(null);   
    }

    void Update()
    {
       
    }

    /// <summary>
    /// The car of the current entry parks here: the next assigner shows, or the last car completes
    /// the level. The trigger then hides.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        ParkingLevel level = ParkingLevel.instance;
        if (other.gameObject == level.CarsToPark[level.parkingNumber].car)
        {
            level.parkingNumber++;
            if (level.parkingNumber < level.carsToPark)
            {
                level.ActivateAssigner(level.parkingNumber);
            }
            else
            {
                MainManger.Instance.LevelCompleted();
            }
            gameObject.SetActive(false);
        }
    }

}
