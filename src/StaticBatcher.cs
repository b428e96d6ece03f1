using UnityEngine;

public class StaticBatcher : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Combines this object's child meshes once. The component then removes itself because it
		// has no further work.
		StaticBatchingUtility.Combine(this.gameObject);
		DestroyImmediate(this, true);
	}
}
