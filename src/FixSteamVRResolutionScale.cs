/*
 * Each frame raises the SteamVR scene resolution scale to at least 1 and stops the game from
 * pausing while the SteamVR dashboard is shown.
 */
using UnityEngine;
using Valve.VR;

public class FixSteamVRResolutionScale : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (SteamVR_Camera.sceneResolutionScale < 1f)
            SteamVR_Camera.sceneResolutionScale = 1f;
        if (SteamVR.settings.pauseGameWhenDashboardVisible)
            SteamVR.settings.pauseGameWhenDashboardVisible = false;
    }
}
