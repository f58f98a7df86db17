using UnityEngine;

/// <summary>
/// A gem on the track: the ball gains gemNumber jumps from it at level 0 (BallUpdate), an arrow none.
/// </summary>
public class GemUpdate : MonoBehaviour {

	public int gemNumber;
	public bool isArrow;

	public void needDestroy() {
		Destroy(this.gameObject);
	}
}
