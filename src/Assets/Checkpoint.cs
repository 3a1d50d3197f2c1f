/*
 * When the player enters, this checkpoint becomes the player's respawn point, every other
 * Respawn-tagged object is told to return to its base light, and this light plays its activation
 * curve once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Checkpoint : MonoBehaviour {
	public Vector2 intensities;
	public AnimationCurve activateCurve;
	public float animLength;
	private bool isActive = false;
	private GameObject[] otherCheckpoints;
	public void Start() {
		animLength = activateCurve.keys[activateCurve.length-1].time;
		// The lookup runs once, so Respawn objects created later are not notified.
		otherCheckpoints = GameObject.FindGameObjectsWithTag("Respawn");
		intensities.x = GetComponent<Light>().intensity;
	}

	public void OnTriggerEnter (Collider other) {
		if (other.tag == "Player"){
			other.gameObject.GetComponent<Health>().respawnPoint = transform;
			for (int x = 0; x < otherCheckpoints.Length; x++) {
				if (otherCheckpoints[x] != gameObject) otherCheckpoints[x].SendMessage("SetInactive", SendMessageOptions.DontRequireReceiver);
			}
			// Re-entering a checkpoint that is already active does not restart its animation.
			if (!isActive) StartCoroutine(SetActive());
		}
	}

	public void SetInactive () {
		isActive = false;
		GetComponent<Light>().intensity = intensities.x;
	}

	public IEnumerator SetActive () {
		isActive = true;
		float i = 0.0f;
		// SetInactive clears isActive, which ends this loop on the next frame and leaves the base
		// intensity it set in place.
		while (i <= animLength && isActive){
			GetComponent<Light>().intensity = intensities.y * activateCurve.Evaluate(i);
			i += Time.deltaTime;
			yield return null;
		}
	}
}
