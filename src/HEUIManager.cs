using UnityEngine;

/// <summary>
/// A UI singleton that hands the Escape key to every open screen and popup.
/// </summary>
public class HEUIManager<T> : ElneDor<T> where T : MonoBehaviour {
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			foreach (HEBaseUI ui in FindObjectsOfType (typeof(HEBaseUI))) {
				ui.OnClickEscapeButton ();
			}
		}
	}
}
