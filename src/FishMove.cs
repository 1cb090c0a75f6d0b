using UnityEngine;

public class FishMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Drifts one unit per second along -forward, independent of game speed.
        transform.position -= Time.deltaTime * transform.forward;
    }
}
