/*
 * Plain value bundle of a name, a Unity color and a drag amount.
 */
using UnityEngine;
public struct OptionalMiddleStruct
{
    public string name;
    public Color  color;
    public float  drag;
}
