/*
 * Delegate that returns a color modified from an input color and a distance.
 */
using UnityEngine;

public delegate Color VPaintObjectPositionalModifier(Color color, float distance);
