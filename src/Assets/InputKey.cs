/*
 * Reads the keyboard axes each frame, adds them to PlayerMove's input, and maps the Stop button's
 * press and release to Stop and Resume.
 */
using UnityEngine;

[System.Serializable]
public class InputKey : MonoBehaviour {
	[System.NonSerialized]
    public Vector2 motion;
	public void Update () {
		motion.x = Input.GetAxis("Horizontal");
		motion.y = Input.GetAxis("Vertical");
		if (Input.GetButtonDown("Stop")) GetComponent<PlayerMove>().Stop();
		if (Input.GetButtonUp("Stop")) GetComponent<PlayerMove>().Resume();
		GetComponent<PlayerMove>().inputMotion += motion;
	}
}
