using UnityEngine;

/// <summary>
/// Ends the program; UIManagerScene calls it when a timed session runs out.
/// </summary>
public class QuitManager : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
