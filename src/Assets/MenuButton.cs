/*
 * Runs the menu's three actions: each one flashes its own light with flashCurve and dims the other
 * two with dimCurve, then starts the saved level, restarts at level 1 or quits. The shared fading
 * flag lets only the first requested action run, and animPos is never reset, so an animation plays
 * once per scene load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuButton : MonoBehaviour {
	public AnimationCurve flashCurve;
	public AnimationCurve dimCurve;
	public Light startLight;
	public Light restartLight;
	public Light quitLight;
	public float intensityMult;
	private float animPos;
	private float animLength;
	private bool fading;
	public void Start () {
		Cursor.visible = true;
		animPos = 0;
		animLength = flashCurve.keys[flashCurve.length - 1].time;
	}

	public void CoroutineStart (string method) {
		Debug.Log("Started " + method + " as coroutine");
		// The name must match one of the IEnumerator methods here, such as Begin, Restart or Quit.
		StartCoroutine(method);
	}

	public IEnumerator Begin () {
		if (fading) yield break;
		fading = true;
		while (animPos <= animLength) {
			startLight.intensity = flashCurve.Evaluate(animPos)*intensityMult;
			restartLight.intensity = dimCurve.Evaluate(animPos)*intensityMult;
			quitLight.intensity = dimCurve.Evaluate(animPos)*intensityMult;
			animPos+=Time.deltaTime;
			yield return null;
		}
		Cursor.visible = false;
		// A missing, zero or out-of-range stored level becomes 1; with 5 scenes, a stored 5 resets
		// to 1.
		if (PlayerPrefs.GetInt("Level", 0) == 0 || PlayerPrefs.GetInt("Level") >= Application.levelCount) PlayerPrefs.SetInt("Level", 1);
		Debug.Log("Going to level: " + PlayerPrefs.GetInt("Level"));
		Application.LoadLevel(PlayerPrefs.GetInt("Level", 1));
	}

	public IEnumerator Restart () {
		if (fading) yield break;
		fading = true;
		while (animPos <= animLength) {
			startLight.intensity = dimCurve.Evaluate(animPos)*intensityMult;
			restartLight.intensity = flashCurve.Evaluate(animPos)*intensityMult;
			quitLight.intensity = dimCurve.Evaluate(animPos)*intensityMult;
			animPos+=Time.deltaTime;
			yield return null;
		}
		Cursor.visible = false;
		// Restart overwrites the saved progress.
		PlayerPrefs.SetInt("Level", 1);
		Debug.Log("Restarting at 1");
		Application.LoadLevel(1);
	}

	public IEnumerator Quit () {
		if (fading) yield break;
		fading = true;
		while (animPos <= animLength) {
			startLight.intensity = dimCurve.Evaluate(animPos)*intensityMult;
			restartLight.intensity = dimCurve.Evaluate(animPos)*intensityMult;
			quitLight.intensity = flashCurve.Evaluate(animPos)*intensityMult;
			animPos+=Time.deltaTime;
			yield return null;
		}
		// Unlike the other two actions, Quit leaves the cursor visible.
		Cursor.visible = true;
		Application.Quit();
	}
}
