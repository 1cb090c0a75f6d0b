using UnityEngine;
using UnityEngine.UI;

public class HeightDisplaySession : MonoBehaviour
{
    private float height;
    // Update is called once per frame
    void Update()
    {
        height = LorreNix.SpineVR.AppManager.Instance.ActualPlayerHeight;
        // Rewritten each frame, so the label follows height changes without any event wiring.
        GetComponent<Text>().text = height.ToString("F2") + " m";
    }
}
