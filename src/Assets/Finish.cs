/*
 * Ends a level when the player's non-trigger collider enters: it records the next level as
 * reached, then loads that level, or scene 0 after the last level.
 */
using UnityEngine;

[System.Serializable]
public class Finish : MonoBehaviour {
	public int current;
	public int next;
	public int regValue;
	public void Start() {
		regValue = PlayerPrefs.GetInt("Level");
		current = Application.loadedLevel;
		next = current+1;
	}
	public void OnTriggerEnter (Collider hit) {
		if (hit.tag == "Player" && hit.isTrigger == false){
			// Saved progress only rises: with 3 stored and next at 2, the stored value stays 3.
			if (next <= regValue) Debug.Log("next <= regValue.  not changing regValue.");
			else PlayerPrefs.SetInt("Level", next);
			if (current == Application.levelCount-1)
			{
				Debug.Log("Last level.  Loading menu.");
				Application.LoadLevel(0);
			}
			else{
				Debug.Log("Going to level: " + PlayerPrefs.GetInt("Level"));
				Application.LoadLevel(next);
			}
		}
	}
}
