/*
 * Drives the game's scripts by hand on the stub engine. The constructor registers the objects
 * through add, wires their components and sends Start once every component exists. Each call to
 * frames then advances Time.time and sends FixedUpdate, Update and LateUpdate, in that order, to
 * every registered object. Taps, gem touches and crashes are imitated by setting Input or by
 * sending the ball its trigger and collision messages directly. Main plays one short round and
 * prints the results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZCameraShake;

/// <summary>
/// Does the engine's part for the game scene: builds its objects, sends Start, runs frames and passes
/// on taps and contacts. The tests build their scenes with it too.
/// </summary>
public class Scene {

	public GameObject adManager, audioFX, ball, explosion, camera;
	public BallControls ballControls;
	public CameraFollow cameraFollow;
	/// <summary>
	/// Only objects made through add receive the messages sent by send; explosion is created
	/// directly, so it gets no Start or frame messages.
	/// </summary>
	List<GameObject> objects = new List<GameObject>();

	public Scene () {
		adManager = add("AdManager");
		adManager.AddComponent<AdManager>();
		audioFX = add("AudioFX");
		audioFX.AddComponent<AudioSource>();
		audioFX.AddComponent<AudioFX>();
		ball = add("Ball");
		ball.transform.position = new Vector3(-3f, 0f, 0f);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<MeshRenderer>();
		ballControls = ball.AddComponent<BallControls>();
		ball.AddComponent<BallUpdate>().ballControls = ballControls;
		// BallUpdate shows the ball's first child when it crashes.
		explosion = new GameObject("Explosion");
		// It is the ball's only child, so GetChild(0) returns it; adding another child to the ball
		// before this one would change what is shown.
		explosion.transform.SetParent(ball.transform);
		explosion.SetActive(false);
		camera = add("Main Camera");
		camera.transform.position = new Vector3(2f, 1f, -10f);
		// The stub's Camera.main is a plain field, so it has to be set by hand.
		Camera.main = camera.AddComponent<Camera>();
		cameraFollow = camera.AddComponent<CameraFollow>();
		cameraFollow.ball = ballControls;
		cameraFollow.gameLevel = 3;
		camera.AddComponent<CameraShaker>();
		// Start runs here, after construction, so a game_prefs_jump value set before new Scene is
		// what CameraFollow.Start reads.
		send("Start");
	}

	public GameObject add (string name) {
		GameObject gameObject = new GameObject(name);
		objects.Add(gameObject);
		return gameObject;
	}

	void send (string message) {
		// Iterates over a snapshot, so an object added while a message runs is reached only from
		// the next send.
		foreach (GameObject gameObject in objects.ToArray()) {
			gameObject.SendMessage(message);
		}
	}

	public void frames (int count) {
		for (int i = 0; i < count; i++) {
			// Time.time is static and never reset here, so it keeps growing across scenes; the
			// first frame of a fresh run sees 0.02.
			Time.time += Time.deltaTime;
			send("FixedUpdate");
			send("Update");
			send("LateUpdate");
		}
	}

	public void startGame () {
		// There is no frame limit: this returns only once BallControls sets gameStart.
		while (ballControls.gameStart == false) {
			frames(1);
		}
	}

	// One mouse press and release, then time enough for the next.
	public void tap () {
		Input.mouseDown = true;
		frames(1);
		Input.mouseDown = false;
		frames(15);
	}

	public GemUpdate touchGem (int gemNumber, bool isArrow) {
		GameObject gem = add("Gem");
		gem.tag = "TAG_GEM";
		GemUpdate gemUpdate = gem.AddComponent<GemUpdate>();
		gemUpdate.gemNumber = gemNumber;
		gemUpdate.isArrow = isArrow;
		ball.SendMessage("OnTriggerEnter", gem.AddComponent<SphereCollider>());
		return gemUpdate;
	}

	public void hit () {
		ball.SendMessage("OnCollisionEnter", new Collision());
	}
}

class Program {

	static void Main () {
		// The home scene leaves the jumps here; this round starts with three.
		PlayerPrefs.SetInt("game_prefs_jump", 3);
		Scene scene = new Scene();
		scene.startGame();
		Console.WriteLine("slid in to x " + scene.ball.transform.position.x + ", game started");
		// x = Screen.width, which is 1080 in the stub: the right edge.
		Input.mousePosition = new Vector3(Screen.width, 0f, 0f);
		scene.tap();
		Vector3 velocity = scene.ball.GetComponent<Rigidbody>().velocity;
		Console.WriteLine("tap at the right edge: velocity " + velocity.x + ", " + velocity.y + "; jumps left " + scene.cameraFollow.gameJump);
		scene.touchGem(5, false);
		Console.WriteLine("gem of 5 at level 3: jumps left " + scene.cameraFollow.gameJump);
		Vector3 rest = scene.camera.transform.position;
		scene.hit();
		scene.frames(1);
		// Measured one frame after the hit, while the shake is still running, so the offset is not
		// zero.
		Vector3 moved = scene.camera.transform.position - rest;
		Console.WriteLine("obstacle hit: game over " + scene.ballControls.gameOver + ", explosion " + scene.explosion.activeSelf + ", camera moved by " + moved.x + ", " + moved.y);
	}
}
