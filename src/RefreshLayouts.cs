/*
 * Rebuilds each listed UI layout at once whenever this object is enabled, so their sizes are right
 * without waiting for the next layout pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RefreshLayouts : MonoBehaviour
{
    public List<RectTransform> layouts = new List<RectTransform>();

    void OnEnable()
    {
        foreach (RectTransform layout in layouts)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(layout);
        }
    }
}
