/*
 * Handles the ball's contacts. A gem plays a sound, may grant jumps scaled by level, and is then
 * removed. Any solid collision after the start ends the game.
 */
using UnityEngine;

public class BallUpdate : MonoBehaviour {

	public BallControls ballControls;
	CameraFollow cameraFollow;

	// Use this for initialization
	void Start () {
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "TAG_GEM") {
			AudioFX.Instance.gemGot();
			GemUpdate gemUpdate = other.gameObject.GetComponent<GemUpdate>();
			if (gemUpdate.isArrow == false && HomeCamera.isTraining == false) {
				// The cast truncates. With gemNumber 5 at level 3, the ball gets 5*1.3=6.5, which
				// becomes 6 jumps.
				cameraFollow.addJump( (int)(gemUpdate.gemNumber * (cameraFollow.gameLevel/10f +1 ) ) );
			}
			gemUpdate.needDestroy();
		}
	}

	void OnCollisionEnter(Collision other) {
		// Collisions are ignored while the ball is still easing to its start position.
		if (ballControls.gameStart == false) {
			return;
		}
		AudioFX.Instance.crash();
		// Freezes and hides the ball and shows its first child in its place before ending the game
		// and shaking the camera.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<SphereCollider>().enabled = false;
		GetComponent<MeshRenderer>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(true);
		Camera.main.GetComponent<CameraFollow>().gameOver();
		EZCameraShake.CameraShaker.Instance.ShakeOnce(0.98f, 9.8f, 0f, 1.68f);

	}

}
