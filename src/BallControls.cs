/*
 * Before play, the ball eases along x to BALL_START_POS_X and then sets gameStart. After that,
 * each new press adds an upward force and a sideways force scaled by the press's screen x. Each
 * press also counts a jump on CameraFollow, spends one unless training, and plays a sound. Touch
 * input is read on iPhone and Android, mouse input elsewhere. A jump needs the camera to be ready
 * and gameJump to be above zero.
 */
using UnityEngine;

public class BallControls : MonoBehaviour {
	
	public static float BALL_START_POS_X = 0.38f;

	float tapTimeBegan;
	int tapCount;

	float perPixelForceX;

	Rigidbody rigibody;
	CameraFollow cameraFollow;

	public bool gameStart { set; get; }

	public bool gameOver { set; get; }

	// Use this for initialization
	void Start () {
		tapTimeBegan = 0;
		tapCount = 0;
		rigibody = GetComponent<Rigidbody>();
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
		// The right screen edge gives 5 units of x force. On a 1080-pixel screen, a press at x=540
		// gives 540*5/1080=2.5.
		perPixelForceX = 5f / Screen.width;
		gameStart = false;
		gameOver = false;
		// Sets gravity globally, for every rigidbody in the scene.
		Physics.gravity=new Vector3(0,-6.8f,0);
	}

	// Update is called once per frame
	void Update () {
		if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ) {
			// Also clears tapCount here, which catches a release on a frame where no physics step
			// runs.
			if (Input.touchCount > 0) {
				var touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					tapCount = 0;
				}
			}
		}

		if (gameStart) {
			return;
		}

		Vector3 pos = transform.position;
		pos.x = BALL_START_POS_X;
		// Each frame moves a fraction of the remaining distance, so the ball slows as it nears the
		// target. Once HFUtils.V3Equal accepts the two positions, it snaps into place.
		transform.position = Vector3.Lerp(transform.position, pos, 4f*Time.deltaTime);

		if (HFUtils.V3Equal(transform.position, pos)) {
			transform.position = pos;
			gameStart = true;
		}
	}

	void FixedUpdate () {

		if (gameStart == false || gameOver == true) {
			return;
		}

		if (cameraFollow.isCameraReady == false) {
			return;
		}

		if (cameraFollow.gameJump <= 0) {
			return;
		}
			

		if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ) {
			if (Input.touchCount <= 0) {
				tapCount = 0;
				return;
			}
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				tapCount = 0;
				return;
			}
			// One jump per press: tapCount blocks further jumps until a release clears it, and at
			// least 0.2 s must pass between jumps.
			if (tapCount > 0 || Time.time - tapTimeBegan < 0.2f) {
				return;
			}
			tapTimeBegan = Time.time;
			tapCount += 1;
			rigibody.AddForce( touch.position.x * perPixelForceX , 15.8f, 0f);
			// currentJumpCount always increases, while the stored supply drops only outside
			// training.
			cameraFollow.currentJumpCount += 1;
			if (HomeCamera.isTraining == false) {
				cameraFollow.addJump(-1);
			}
			AudioFX.Instance.jump();

		} else {
			if (Input.GetMouseButton(0) == false) {
				tapCount = 0;
				return;
			}

			// The mouse branch follows the same one-jump-per-press and 0.2 s rules as the touch
			// branch.
			if (Time.time - tapTimeBegan < 0.2f || tapCount > 0) {
				return;
			}
			tapTimeBegan = Time.time;
			tapCount += 1;
			rigibody.AddForce( Input.mousePosition.x * perPixelForceX , 15.8f, 0f);
			cameraFollow.currentJumpCount += 1;
			if (HomeCamera.isTraining == false) {
				cameraFollow.addJump(-1);
			}
			AudioFX.Instance.jump();
		}
				
	}

}
