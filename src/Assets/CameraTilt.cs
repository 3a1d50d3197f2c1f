/*
 * Tilts this object away from its starting local rotation by the mouse position, up to tilt
 * degrees each way.
 */
using UnityEngine;

[System.Serializable]
public class CameraTilt : MonoBehaviour {
	public float tilt;
	private Vector3 startRot;
	private Vector3 mousePos;
	public void Start () {
		mousePos = Vector3.zero;
		startRot = transform.localEulerAngles;
	}
	public void Update () {
		// With the mouse at the top edge this gives -0.5, so pitch becomes the start pitch minus
		// tilt.
		mousePos.x = -Input.mousePosition.y / Screen.height + 0.5f;
		mousePos.y = Input.mousePosition.x / Screen.width - 0.5f;
		transform.localEulerAngles = startRot + mousePos*tilt*2;
	}
}
