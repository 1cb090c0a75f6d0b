using UnityEngine;

public class Underwater : MonoBehaviour
{
    private Color underwaterColor;

    // Start is called before the first frame update
    void Start()
    {
        underwaterColor = new Color(0.22f, 0.65f, 0.77f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        SetUnderwater();
    }

    private void SetUnderwater()
    {
        // Reapplied every frame, so fog settings from other scripts are overwritten.
        RenderSettings.fogColor = underwaterColor;
        // Unity uses fogDensity only for the exponential fog modes.
        RenderSettings.fogDensity = 0.1f;
    }
}
