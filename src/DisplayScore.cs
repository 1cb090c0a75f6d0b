using UnityEngine;
using UnityEngine.UI;
using LorreNix.SpineVR;


public class DisplayScore : MonoBehaviour
{
    float score;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        score = AppManager.Instance.ScorePercent;
        // F0 rounds to a whole number, e.g. 66.7 is shown as 67.
        GetComponent<Text>().text = score.ToString("F0");
    }
}
