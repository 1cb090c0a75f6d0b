using UnityEngine;
using LorreNix.SpineVR;

public class ScoreDisplay : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Shows catches over the total, e.g. 7 of 10 as "7/10".
        GetComponent<TextMesh>().text = AppManager.Instance.Earned.ToString() + "/" + AppManager.Instance.TotalBonuses;
    }
}
