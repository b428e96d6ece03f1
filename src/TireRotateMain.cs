using UnityEngine;

public class TireRotateMain : MonoBehaviour {

	float time = 0;

	// Update is called once per frame
	void Update () {
		// Turns 6 degrees per frame for two seconds after each enable, so the spin speed follows
		// frame rate.
		time+=Time.deltaTime;
		if (time <= 2) {
			transform.Rotate (6,0,0);
		}
	}

	void OnEnable(){
		time = 0;
	}
}
