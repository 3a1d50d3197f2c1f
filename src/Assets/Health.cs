/*
 * Tracks the player's health in 0..1, draining it while stopped, below OOBHeight or while Space is
 * held. At 0 it respawns the player at the checkpoint or fallback point, picks a new random light
 * color and snaps the camera to the player.
 */
using UnityEngine;

[System.Serializable]
public class Health : MonoBehaviour {
	public float health;
	public float regenRate;
	public float stoppedRate;
	public float OOBRate;
	public float OOBHeight;
	public float killHeight;
	public Transform respawnPoint;
	public Transform fallbackRespawnPoint;
	public void Start () {
		GetComponent<Light>().color = new Vector4(Random.value,Random.value,Random.value,1).normalized;
	}
	public void Update () {
		// Regen is subtracted as well, so while stopped the net change is -stoppedRate per second.
		if (GetComponent<PlayerMove>().stopped) health -= (stoppedRate+regenRate)*Time.deltaTime;
		health += regenRate*Time.deltaTime;
		// Regen is cancelled here too, so the net loss is OOBRate per second, or five times that
		// while Space is held.
		if (transform.position.y <= OOBHeight || Input.GetKey(KeyCode.Space)) health -= (OOBRate+regenRate)*Time.deltaTime*(Input.GetKey(KeyCode.Space) ? 5 : 1);
		health = Mathf.Clamp01(health);
		if (health == 0) Die();
	}
	public void Die () {
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		transform.rotation = Quaternion.identity;
		// Clearing the saved motion keeps a later Resume from restoring velocity from before
		// death.
		GetComponent<PlayerMove>().savedVelocity = Vector3.zero;
		GetComponent<PlayerMove>().savedAngularVelocity = Vector3.zero;
		transform.position = (respawnPoint ? respawnPoint.position : fallbackRespawnPoint.position);
		health = 0;
		GetComponent<Light>().color = new Vector4(Random.value,Random.value,Random.value,1).normalized;
		Camera.main.transform.position = transform.position + Camera.main.GetComponent<CamFollow>().offset;
	}
}
