/*
 * Toggles the camera state switcher when clicked.
 */
using UnityEngine;

public class CamStateButton : MonoBehaviour {
    public GUI_CameraStateSwitcher switcher;

    void OnClick()
    {
        switcher.Toggle();
    }
}
