using UnityEngine;

public class cameraRotator : MonoBehaviour {
	public float speed = 10;

	// Update is called once per frame
	void Update () {
		// Turns the menu camera about the vertical axis while this component is enabled.
		transform.Rotate (0, speed * Time.deltaTime, 0);
	}
}
