/*
 * Declares two UnityEvent subclasses, one passing a Color and one passing three floats.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class ColorChangedEvent : UnityEvent<Color> { }

public class HSVChangedEvent : UnityEvent<float, float, float> { }
