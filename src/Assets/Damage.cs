/*
 * Drains the player's health by damage per second while the player stays inside this trigger.
 */
using UnityEngine;

[System.Serializable]
public class Damage : MonoBehaviour {
	public float damage;
	public void OnTriggerStay (Collider other) {
		if (other.tag == "Player") other.GetComponent<Health>().health -= Time.deltaTime*damage;
	}
}
