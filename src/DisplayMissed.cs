using UnityEngine;
using UnityEngine.UI;
using LorreNix.SpineVR;

public class DisplayMissed : MonoBehaviour
{
    int missed;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame; shows the missed count as a plain integer.
        missed = AppManager.Instance.Failed;
        GetComponent<Text>().text = missed.ToString();
    }
}
