using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public class HFUtils {

	// Less than 0.01 apart counts as equal.
	public static bool V3Equal(Vector3 a, Vector3 b) {
		return (a - b).sqrMagnitude < 0.0001f;
	}
}
