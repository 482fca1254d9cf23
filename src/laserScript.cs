using UnityEngine;

public class laserScript : MonoBehaviour {
    public Transform startPoint, endPoint;
    LineRenderer laserLine;
	// Use this for initialization
	void Start ()
    {
        laserLine = GetComponent<LineRenderer>();
        laserLine.SetWidth(0.2f, 0.2f);
    }
	
	// Update is called once per frame
	void Update () {
        // Endpoints are refreshed every frame so the line follows both transforms as they move.
        laserLine.SetPosition(0, startPoint.position);
        laserLine.SetPosition(1, endPoint.position);
    }
}
