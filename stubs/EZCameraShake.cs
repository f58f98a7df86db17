// A small replacement for the EZ Camera Shake asset, written from its one caller (BallUpdate).
using System;
using UnityEngine;

namespace EZCameraShake {

	/// <summary>
	/// On the main camera: each Update while a shake lasts moves it off its place at the call.
	/// </summary>
	public class CameraShaker : MonoBehaviour {

		public static CameraShaker Instance;

		Vector3 restPosition;
		float magnitude, roughness, fadeInTime, fadeOutTime, startTime;
		bool shaking;

		void Awake () {
			Instance = this;
		}

		public void ShakeOnce (float magnitude, float roughness, float fadeInTime, float fadeOutTime) {
			this.magnitude = magnitude;
			this.roughness = roughness;
			this.fadeInTime = fadeInTime;
			this.fadeOutTime = fadeOutTime;
			startTime = Time.time;
			restPosition = transform.position;
			shaking = true;
		}

		void Update () {
			if (shaking == false) {
				return;
			}
			float t = Time.time - startTime;
			if (t >= fadeInTime + fadeOutTime) {
				transform.position = restPosition;
				shaking = false;
				return;
			}
			// Grows over fadeInTime (at once where it is 0), then falls to nothing over fadeOutTime.
			float fade = t < fadeInTime ? t / fadeInTime : 1f - (t - fadeInTime) / fadeOutTime;
			// Two unrelated frequencies, so the direction wanders, the faster the rougher.
			float phase = t * roughness;
			Vector3 offset = new Vector3((float)Math.Sin(phase * 7.1f), (float)Math.Sin(phase * 5.3f + 1f), 0f);
			transform.position = restPosition + offset * (magnitude * fade);
		}
	}
}
