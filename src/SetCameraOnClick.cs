/*
 * Highlights the chosen camera option in a group of textures and stores the choice in Constants
 * and PlayerPrefs.
 */
using UnityEngine;
using Holoville.HOTween;

public class SetCameraOnClick : MonoBehaviour
{
    public UITexture me;
    public UITexture[] others;
    public Constants.CameraType type = Constants.CameraType.NEAR;
    void Start() {
        // The option that matches the saved setting runs OnClick once at start to restore its
        // highlight.
        if(type == Constants.Default.GameCameraSettings) {
            OnClick();
        }
    }
    void OnClick() {
        foreach(UITexture other in others) {
            // The other options fade to half alpha and this one to full alpha, each over half a
            // second.
            HOTween.To(other, 0.5f, new TweenParms().Prop("alpha", 0.5f));
        }
        HOTween.To(me, 0.5f, new TweenParms().Prop("alpha", 1));
        Constants.Default.GameCameraSettings = type;
        PlayerPrefs.SetInt("GameCameraSettings", (int)type);
    }
}
