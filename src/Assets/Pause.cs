/*
 * Returns to scene 0 while Escape is held; Save writes no progress and only loads that scene.
 */
using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour {
	public void Update () {
		if (Input.GetKey(KeyCode.Escape)) Save();
	}
	public void Save () {
		Debug.Log("Going back to menu");
		Application.LoadLevel(0);
	}
}
