using UnityEngine;

[System.Serializable]
public class Damage : MonoBehaviour {
	public float damage;
	public void OnTriggerStay (Collider other) {
		if (other.tag == "Player") ((Health)other.GetComponent(typeof(Health))).health -= Time.deltaTime*damage;
	}
}
