/*
 * Keeps this object's Rigidbody at the followed object's position plus offset, placing it there on
 * Start and easing toward it each physics step.
 */
using UnityEngine;

[System.Serializable]
public class CamFollow : MonoBehaviour {
    public Vector3 offset;
    public float damping;
    public GameObject follow;

    public void Start()
    {
        GetComponent<Rigidbody>().MovePosition(follow.transform.position + offset);
    }
    public void FixedUpdate()
    {
        // With damping 0.1 the camera closes a tenth of the remaining gap each step; Lerp clamps
        // damping to 0..1.
        GetComponent<Rigidbody>().MovePosition(Vector3.Lerp(transform.position, follow.transform.position + offset, damping));
    }
}
