/*
 * Opens urlString with Application.OpenURL when this object receives an OnClick message.
 */
using UnityEngine;

public class OpenUrlOnClick : MonoBehaviour
{
	public string urlString="http://";		
	void OnClick(){
		Application.OpenURL(urlString);
	}
}
