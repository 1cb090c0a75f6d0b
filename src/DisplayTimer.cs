using UnityEngine;
using UnityEngine.UI;
using LorreNix.SpineVR;

public class DisplayTimer : MonoBehaviour
{
    float time;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Timed sessions show Duration, others show Timer; both are rounded, so 12.6 shows as 13.
        if (AppManager.Instance.IsTimed)
        {
            time = AppManager.Instance.Duration;
            GetComponent<Text>().text = time.ToString("F0");
        }
        else
        {
            time = AppManager.Instance.Timer;
            GetComponent<Text>().text = time.ToString("F0");
        }
    }
}
