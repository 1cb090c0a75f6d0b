using UnityEngine;
using UnityEngine.UI;
using LorreNix.SpineVR;

public class BonusCounter : MonoBehaviour
{
    public Text bonusText;
    /// <summary>
    /// Public, so the value can be set in the inspector or by other scripts.
    /// </summary>
    public int counter;
    // Update is called once per frame
    void Update()
    {
        
    }
}
