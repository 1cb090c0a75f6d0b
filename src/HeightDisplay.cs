using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the height every frame and shows two decimals, e.g. 1.7 becomes "1.70 m".
/// </summary>
public class HeightDisplay : MonoBehaviour
{
    private float height;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        height = LorreNix.SpineVR.AppManager.Instance.ActualPlayerHeight;
        GetComponent<Text>().text = height.ToString("F2") + " m";
    }
}
