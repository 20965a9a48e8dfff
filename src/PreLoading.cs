using UnityEngine;

public class PreLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel("SceneLoading");
	}
}
