/*
 * Selects a control scheme: dims the other option textures and brightens this one, with or without
 * a tween. It saves the type in Constants and under the control key in PlayerPrefs. With
 * needReinit, it also reinitialises every UserControlUI and KeysControll so they pick up the new
 * scheme.
 */
using UnityEngine;
using Holoville.HOTween;

public class SetControllOnClick : MonoBehaviour {

    public Constants.ControllType type;
    public UITexture me;
    public UITexture[] others;
    public bool needReinit;
    public bool needTween = true;

    void Start() {
        // Restores the highlight for the saved scheme at start; with needReinit this also
        // reinitialises the controls.
        if(type == Constants.Default.controllType) {
            OnClick();
        }
    }

    void OnClick() {
        foreach(UITexture other in others) {
            if(needTween) {
                HOTween.To(other, 0.5f, new TweenParms().Prop("alpha", 0.5f));
            }
            else {
                other.alpha = 0.5f;
            }
        }
        if(needTween) {
            HOTween.To(me, 0.5f, new TweenParms().Prop("alpha", 1));
        }
        else {
            me.alpha = 1;
        }

        Constants.Default.controllType = type;
        PlayerPrefs.SetInt("control", (int)type);
        if(needReinit) {
            foreach(UserControlUI control in UserControlUI.controls) {
                control.Init();
            }
            KeysControll.instance.Init();
        }

    }
}
