using UnityEngine;

// This class loads player settings from file.
public class PlayerSettingsInitializer : MonoBehaviour
{

	void Start ()
	{			
		// Missing keys fall back to the wheel, replay and HD off, and the close-up camera.
		int control = PlayerPrefs.GetInt("control",(int)Constants.ControllType.WHEEL);
		Constants.Default.controllType = (Constants.ControllType)control;
		int storedReplay = PlayerPrefs.GetInt("RECORDREPLAY",0);
		// Any nonzero stored int counts as true.
		bool replay = storedReplay==0? false:true;
		Constants.Default.RECORDREPLAY = replay;

		int storedHD = PlayerPrefs.GetInt("HDAndroid",0);
		bool HDAndroid = storedHD==0? false:true;
		Constants.Default.HDAndroid = HDAndroid;
		
		int storedCamera = PlayerPrefs.GetInt("GameCameraSettings",(int)Constants.CameraType.CloseUp);
		Constants.Default.GameCameraSettings = (Constants.CameraType)storedCamera;
	}
		
}
