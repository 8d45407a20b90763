/*
 * Writes the bundle version, prefixed with "version", into the label on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class VersionLabel : MonoBehaviour {

	void Start () {
        UILabel label = GetComponent<UILabel>();
        label.text = string.Format("version {0}", BundleUtilities.BundleVersion);
	}

}
