using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class loadingToMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (loadingToMainMen ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator loadingToMainMen(){
		// Splash wait is five seconds before build index 1 opens.
		yield return new WaitForSeconds(5);
        SceneManager.LoadScene(1);
    }
}
