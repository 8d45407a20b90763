/*
 * Shows the value of OpenUDID.GetUDID in a GUIText added at Start, and draws two buttons that call
 * setOptOut with true or false and then show OpenUDID.value(). OnGUI writes to the guiText that
 * Start adds, so Start must run first.
 */
using UnityEngine;
using System.Security.Cryptography;


public class Cshp_Demo_OpenUDID : MonoBehaviour
{
    /// <summary>
    /// The width is read from Screen.width when the component is created, not each frame.
    /// </summary>
    Rect area = new Rect(10, 30, Screen.width, 50);

    void Start()
    {
        gameObject.AddComponent("GUIText");
        guiText.text = "My iOS Device's Open UDID:   " + OpenUDID.GetUDID();
    }


    void OnGUI()
    {
        GUILayout.BeginArea(area);
        if (GUILayout.Button("Set Opt Out, then Get Value"))
        {
            OpenUDID.setOptOut(true);
            gameObject.guiText.text = "My iOS Device's Open UDID after opting out:   " + OpenUDID.value();
        }
        if (GUILayout.Button("Set Dont Opt Out, then Get Value"))
        {
            OpenUDID.setOptOut(false);
            gameObject.guiText.text = "My iOS Device's Open UDID after opting in:   " + OpenUDID.value();
        }
        GUILayout.EndArea();
    }
}
