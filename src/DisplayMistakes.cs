using UnityEngine;
using UnityEngine.UI;
using LorreNix.SpineVR;

public class DisplayMistakes : MonoBehaviour
{
    int mistakes;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows mine hits, polled every frame from the shared manager.
        mistakes = AppManager.Instance.Mistakes;
        GetComponent<Text>().text = mistakes.ToString();
    }
}
