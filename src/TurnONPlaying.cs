/*
 * Loads the scene named "playing" 1.5 seconds after Start, using Invoke by method name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnONPlaying : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Invoke("TurnPlaying", 1.5f);
	}

	public void TurnPlaying(){
		SceneManager.LoadScene("playing");
	}

}
