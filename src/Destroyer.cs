/*
 * Logs, then destroys, any object that enters this object's trigger collider.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.gameObject);
        Destroy(col.gameObject);
    }
}
