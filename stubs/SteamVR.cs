// Stand-in for the VR headset plug-in (namespace Valve.VR): the two settings that the game keeps,
// as plain values that a headset would use.
namespace Valve.VR
{
    public class SteamVR_Camera
    {
        public static float sceneResolutionScale = 1f;
    }

    public class SteamVR_Settings
    {
        public bool pauseGameWhenDashboardVisible = true;
    }

    public class SteamVR
    {
        public static SteamVR_Settings settings = new SteamVR_Settings();
    }
}
