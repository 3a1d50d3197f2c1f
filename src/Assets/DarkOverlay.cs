/*
 * Draws a full-screen black texture whose alpha follows dimCurve evaluated at the player's health,
 * so the screen darkens as health changes.
 */
using UnityEngine;

[System.Serializable]
public class DarkOverlay : MonoBehaviour {
	public AnimationCurve dimCurve;
	private Texture2D blackTex;
	private Health playerHealth;
	private Rect screenSize;
	public void Start () {
		blackTex = new Texture2D(1, 1, TextureFormat.ARGB32, false, false);
		playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<Health>();
		screenSize.x = 0;
		screenSize.y = 0;
		// Screen size is read once, so the overlay keeps its starting size if the window later
		// resizes.
		screenSize.width = Screen.width;
		screenSize.height = Screen.height;
	}
	public void OnGUI () {
		blackTex.SetPixel(1,1,new Color(0,0,0,dimCurve.Evaluate(playerHealth.health)));
		blackTex.Apply();
		GUI.DrawTexture(screenSize, blackTex, ScaleMode.StretchToFill);
	}
}
