using UnityEngine;

[System.Serializable]
public class InputKey : MonoBehaviour {
	[System.NonSerialized]
    public Vector2 motion;
	public void Update () {
		motion.x = Input.GetAxis("Horizontal");
		motion.y = Input.GetAxis("Vertical");
		if (Input.GetButtonDown("Stop")) ((PlayerMove)GetComponent(typeof(PlayerMove))).Stop();
		if (Input.GetButtonUp("Stop")) ((PlayerMove)GetComponent(typeof(PlayerMove))).Resume();
		((PlayerMove)GetComponent(typeof(PlayerMove))).inputMotion += motion;
	}
}
