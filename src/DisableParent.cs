using UnityEngine;

public class DisableParent : MonoBehaviour
{
    public GameObject[] childs;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// On every enable, detaches the listed children to the scene root, keeping their world
    /// positions.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].transform.SetParent(null);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
