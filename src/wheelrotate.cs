using UnityEngine;

public class wheelrotate : MonoBehaviour {
	public GameObject realWheel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies realWheel's world rotation every frame. realWheel must be assigned.
		transform.rotation = realWheel.transform.rotation;
	}
}
