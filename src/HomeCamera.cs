using UnityEngine;

/// <summary>
/// Camera of the home scene; it sets isTraining before a training game, which spends and gains no jumps.
/// </summary>
public class HomeCamera : MonoBehaviour {

	public static bool isTraining = false;
}
