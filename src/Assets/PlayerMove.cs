/*
 * Applies the accumulated input as a force each physics step, stronger while touching untagged
 * triggers than in the air, and eases the light intensity toward a curve of current speed. Stop
 * freezes the body and saves its motion, and Resume restores it.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMove : MonoBehaviour {
	public AnimationCurve speedLight;
	public float lerpLight;
	private float startLight;
	public Vector2 inputMotion;
	public float speed;
	public float airSpeed;
	public bool canStick;
	[System.NonSerialized]
	public int touchCount;
    public bool canStop;
    public bool stopped;
    [System.NonSerialized]
    public Vector3 savedVelocity;
    [System.NonSerialized]
    public Vector3 savedAngularVelocity;
	public void Start () {
		startLight = GetComponent<Light>().intensity;
	}

	public void OnTriggerEnter (Collider other) {
		// touchCount counts overlapping Untagged triggers, so the player counts as grounded while
		// it is above zero.
		if (other.tag=="Untagged") touchCount++;
    }
    public void OnTriggerExit (Collider other) {
		if (other.tag=="Untagged") touchCount--;
    }

	public void FixedUpdate () {
		GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, startLight*speedLight.Evaluate(GetComponent<Rigidbody>().velocity.magnitude), lerpLight);
		// Input from several sources and frames adds up here; longer input is cut to length 1, so
		// (1,1) becomes about (0.707,0.707).
		if (inputMotion.magnitude > 1) inputMotion.Normalize();
		// With a 0.02 fixed step, the factor fixedDeltaTime*100 is 2.
		GetComponent<Rigidbody>().AddForce(new Vector3(inputMotion.x, inputMotion.y, 0)*(touchCount > 0 ? speed : airSpeed)*Time.fixedDeltaTime*100);
		// Clearing the input lets each source add fresh input for the next step.
		inputMotion = Vector2.zero;
	}

	public void Stop () {
		if (!stopped && canStop){
			stopped = true;
			savedVelocity = GetComponent<Rigidbody>().velocity;
            savedAngularVelocity = GetComponent<Rigidbody>().angularVelocity;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}

	public void Resume () {
		if (stopped){
			stopped = false;
			GetComponent<Rigidbody>().velocity = savedVelocity;
            GetComponent<Rigidbody>().angularVelocity = savedAngularVelocity;
			// Resume leaves rotation frozen instead of restoring the constraints that were in
			// place before Stop.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		}
	}
}
