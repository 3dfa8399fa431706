using UnityEngine;

/// <summary>
/// Switches between the cameras of the player's tank, one enabled at a time.
/// </summary>
public class CameraSwitchManager : MonoBehaviour {

	private Camera[] cameras;
	private int currentCamera;

	void Awake() {
		cameras = GetComponentsInChildren<Camera>();
		for(int i = 0; i < cameras.Length; i++) {
			cameras[i].enabled = (i == currentCamera);
		}
	}

	public void SwitchCamera() {
		cameras[currentCamera].enabled = false;
		currentCamera = (currentCamera + 1) % cameras.Length;
		cameras[currentCamera].enabled = true;
	}
}
