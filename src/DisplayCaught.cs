using UnityEngine;
using UnityEngine.UI;
using LorreNix.SpineVR;

public class DisplayCaught : MonoBehaviour
{
    int caught;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so the label tracks Earned without any event wiring.
        caught = AppManager.Instance.Earned;
        GetComponent<Text>().text = caught.ToString();
    }
}
