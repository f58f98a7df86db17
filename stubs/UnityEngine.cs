// Stand-in for the Unity engine, not rebuilt: only what src/ calls and what the host (example/) needs
// to build a scene. No rendering, no physics simulation, no sound output; the host sends the messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object gets no more messages, and tests false.
		public static void Destroy (Object obj) {
			// This stub marks the object dead at once; Unity delays the actual destruction until
			// after the current Update loop.
			obj.destroyed = true;
			if (obj is GameObject gameObject) {
				foreach (Component component in gameObject.components) {
					component.destroyed = true;
				}
			}
		}

		public static void DontDestroyOnLoad (Object obj) {}

		public static implicit operator bool (Object obj) {
			return (object)obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// This stub only records the flag; an inactive object here still receives the host's frame
		/// messages, which Unity stops sending.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			call(component, "Awake", null);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		// Calls the method of that name, private ones too, on each live component.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray()) {
				if (!component.destroyed) {
					call(component, methodName, value);
				}
			}
		}

		static void call (Component component, string methodName, object value) {
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A component without the method is skipped silently here; Unity's SendMessage by
			// default logs an error when no receiver has the method.
			if (method != null) {
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {}

	public class Transform : Component {
		public Vector3 position { get; set; }
		List<Transform> children = new List<Transform>();

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform parent) {
			parent.children.Add(this);
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// This stub uses a settable field; in Unity, main is a read-only property that finds the
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;

		// Mass 1: the force over one physics step changes the velocity.
		public void AddForce (float x, float y, float z) {
			velocity = velocity + new Vector3(x, y, z) * Time.fixedDeltaTime;
		}
	}

	public class Collider : Behaviour {}
	public class SphereCollider : Collider {}
	public class MeshRenderer : Behaviour {}
	public class Collision {}

	public static class Physics {
		public static Vector3 gravity;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Vector2 {
		public float x, y;
	}

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets these as the player taps.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static bool mouseDown;
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseDown;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1080;
	}

	// Kept in memory only.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue) {
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear();
		}
	}

	public static class Resources {
		// Looks in the Resources folder beside the program; the path has no extension, as in Unity.
		public static T Load<T> (string path) where T : Object, new() {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) {
				return null;
			}
			return new T { name = path };
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public bool mute;
		// What sounded last, for a caller to see.
		public AudioClip lastClip;
		public float lastVolume;

		public void PlayOneShot (AudioClip clip, float volumeScale) {
			lastClip = clip;
			lastVolume = volumeScale;
		}
	}
}
