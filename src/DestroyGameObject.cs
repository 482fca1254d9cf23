using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
    public float time;

    public void DestroyThisGameObject()
    {
        Destroy(gameObject, time);
    }
}
