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

    private void OnTriggerEnter(Collider other)
    {
    }

}
