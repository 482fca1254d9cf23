/*
 * Pickup trigger for one power. A player on foot collects it through CollectPowerManager and the
 * pickup is destroyed. A player-driven AIVehicle touching it only shows the panel asking the
 * player to leave the car.
 */
using UnityEngine;

public class CollectPower : MonoBehaviour {
    public int powerIndex;
    
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            CollectPowerManager.instance.powerCollected(powerIndex);
            Destroy(gameObject);
        }
        else if (other.gameObject.GetComponent<AIVehicle>() || (other.transform.parent != null && other.transform.parent.GetComponent<AIVehicle>()))
        {
            print(other.name) ;
            // The AIVehicle may sit on the collider itself or on its parent. The collider's own
            // component is checked first.
            if(other.gameObject.GetComponent<AIVehicle>())
            { 
            if (other.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player)
                {
                    CollectPowerManager.instance.getOutCarPanel.SetActive(true);
                }
            }
            else if(other.transform.parent.GetComponent<AIVehicle>())
            {
                if (other.transform.parent.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player)
                {
                    CollectPowerManager.instance.getOutCarPanel.SetActive(true);
                }
            }
        }
    }
}
