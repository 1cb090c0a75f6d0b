/*
 * Makes the attached camera produce a depth texture when enabled, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderDepth : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
    }
}
