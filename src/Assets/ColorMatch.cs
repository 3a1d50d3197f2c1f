/*
 * Copies the light color of the object named Player onto this light every frame.
 */
using UnityEngine;

[System.Serializable]
public class ColorMatch : MonoBehaviour {

	public void Update () {
		GetComponent<Light>().color = GameObject.Find("Player").GetComponent<Light>().color;
	}
}
