using UnityEngine;

/// <summary>
/// On the game scene's main camera: keeps the jumps left and made, and follows the ball on x once the
/// game has started.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public BallControls ball;
	public int gameLevel;

	public int gameJump { set; get; }

	public int currentJumpCount { set; get; }

	public bool isCameraReady { set; get; }

	float distanceX;

	// Use this for initialization
	void Start () {
		// The home scene keeps the jumps under this key (AdManager.gotCoins).
		gameJump = PlayerPrefs.GetInt("game_prefs_jump",0);
		currentJumpCount = 0;
		isCameraReady = false;
	}

	void LateUpdate () {
		if (ball.gameOver) {
			return;
		}
		// The distance is taken once the ball has slid in; taps wait for it (BallControls).
		if (isCameraReady == false) {
			if (ball.gameStart == false) {
				return;
			}
			distanceX = transform.position.x - ball.transform.position.x;
			isCameraReady = true;
		}
		Vector3 pos = transform.position;
		pos.x = ball.transform.position.x + distanceX;
		transform.position = pos;
	}

	public void addJump(int n) {
		gameJump += n;
		PlayerPrefs.SetInt("game_prefs_jump", gameJump);
	}

	/// <summary>
	/// Hands the end on to the ball, whose FixedUpdate then takes no more taps; the camera stops.
	/// </summary>
	public void gameOver() {
		ball.gameOver = true;
	}
}
