/*
 * Holds a label and an animation so other components can reach both through one object.
 */
using UnityEngine;

public class LabelProvider : MonoBehaviour {
    public UILabel label;
    public Animation anim;
}
