/*
 * Turns a single-touch drag into movement input by dividing the drag from the touch's start point
 * by radius, adding the result to PlayerMove's input and drawing a texture at the start point.
 */
using UnityEngine;

[System.Serializable]
public class InputTouch : MonoBehaviour {
	public Texture2D tex;
	public float radius;
    [System.NonSerialized]
    public Vector2 deltaPos;
    [System.NonSerialized]
    public Vector2 motion;
    [System.NonSerialized]
    public Vector2 startPos;
    public void OnGUI () {
		if (Input.touchCount == 1){
			if (Input.GetTouch(0).phase == TouchPhase.Began) startPos = Input.GetTouch(0).position;
			deltaPos = Input.GetTouch(0).position - startPos;
			GUI.DrawTexture(new Rect(startPos.x - tex.width/2, -startPos.y + 400, tex.width, tex.height), tex);
			// A 50-pixel drag with radius 100 gives 0.5. With two or more touches, motion keeps
			// its last value.
			motion = deltaPos / radius;
		}
		if (Input.touchCount == 0) motion = Vector2.zero;
		GetComponent<PlayerMove>().inputMotion += motion;
	}
}
