/*
 * Holds the cars for a parking mission, each with an assigner, a car and an mg object.
 * ParkingTrigger advances parkingNumber whenever the current car is parked. ActivateAssigner then
 * retires the earlier entries and shows the next assigner.
 */
using UnityEngine;

public class ParkingLevel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts can only reach it after this object has started.
    /// </summary>
    public static ParkingLevel instance;
    [HideInInspector]
    public int parkingNumber;
    public int carsToPark;
    [System.Serializable]
    public class parking
    {
        public GameObject MissionAssigner;
        public GameObject car;
        public GameObject mg;
    }
    public parking[] CarsToPark;

    void Start()
    {
        instance = this;
    }

    public void ActivateCar(int num)
    {
        CarsToPark[num].car.SetActive(true);
        CarsToPark[num].mg.SetActive(true);
    }

    /// <summary>
    /// Checks at most the first four entries and retires only those below num, switching off their
    /// markers, colliders and renderers. For example, num 2 retires entries 0 and 1, then shows
    /// assigner 2.
    /// </summary>
    public void ActivateAssigner(int num)
    {
        for(int i=0; i < 4; i++)
        {
            if (i < num)
            {
                CarsToPark[i].car.GetComponent<MapMarker>().isActive = false;
                CarsToPark[i].mg.GetComponent<MapMarker>().isActive = false;
                CarsToPark[i].MissionAssigner.GetComponent<MapMarker>().isActive = false;

                CarsToPark[i].mg.GetComponent<Collider>().enabled = false;
                CarsToPark[i].MissionAssigner.GetComponent<Collider>().enabled = false;

                CarsToPark[i].mg.GetComponent<MeshRenderer>().enabled = false;
                CarsToPark[i].MissionAssigner.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        CarsToPark[num].MissionAssigner.SetActive(true);
    }

    void Update()
    {
    }
}
