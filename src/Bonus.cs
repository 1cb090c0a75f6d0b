using UnityEngine;
using LorreNix.SpineVR;

public class Bonus : MonoBehaviour

{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along -forward at the shared speed, frame-rate independent through deltaTime.
        transform.position -= Time.deltaTime * transform.forward * AppManager.Instance.Speed;
    }
}
