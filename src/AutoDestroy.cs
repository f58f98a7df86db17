/*
 * Destroys this object once the main camera is more than 5 units past it on x.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {}

	void FixedUpdate () {
		if (Camera.main.transform.position.x - transform.position.x > 5f) {
			Destroy(this.gameObject);
		}
	}
}
