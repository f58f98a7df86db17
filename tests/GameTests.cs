/*
 * Checks each job of the game through the example's Scene. xUnit makes a new instance for each
 * test, so the constructor resets the static input, platform, training flag and prefs that an
 * earlier test may have changed; Time.time is not reset and keeps growing. build seeds the jump
 * count before Start and clears the last sound, so each assertion on sound.lastClip sees only a
 * clip played afterwards.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job through the example's scene; statics outlive a test, so each resets prefs and input.
/// </summary>
public class GameTests {

	AudioSource sound;

	public GameTests () {
		PlayerPrefs.DeleteAll();
		Input.touches = new Touch[0];
		Input.mouseDown = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		HomeCamera.isTraining = false;
	}

	Scene build (int jumps) {
		PlayerPrefs.SetInt("game_prefs_jump", jumps);
		Scene scene = new Scene();
		// The AudioSource is reached through AudioFX.Instance, not through the new scene's own
		// object.
		sound = AudioFX.Instance.GetComponent<AudioSource>();
		sound.lastClip = null;
		return scene;
	}

	[Fact]
	public void ballSlidesInThenGameStarts () {
		Scene scene = build(0);
		// After a single frame the ball has not yet reached BALL_START_POS_X, because it starts at
		// x -3.
		scene.frames(1);
		Assert.False(scene.ballControls.gameStart);
		Assert.NotEqual(BallControls.BALL_START_POS_X, scene.ball.transform.position.x);
		scene.startGame();
		Assert.Equal(BallControls.BALL_START_POS_X, scene.ball.transform.position.x);
	}

	[Fact]
	public void mouseTapJumpsOncePerPress () {
		Scene scene = build(2);
		scene.startGame();
		Input.mousePosition = new Vector3(Screen.width / 2, 0f, 0f);
		// Held down for many frames: still one jump.
		Input.mouseDown = true;
		scene.frames(20);
		Input.mouseDown = false;
		scene.frames(1);
		// This equals one push of 2.5 on x under the stub's mass of 1: 2.5 × 0.02 = 0.05.
		Assert.Equal(2.5f * Time.fixedDeltaTime, scene.ball.GetComponent<Rigidbody>().velocity.x, 4);
		Assert.Equal(1, scene.cameraFollow.currentJumpCount);
		Assert.Equal(1, scene.cameraFollow.gameJump);
		Assert.Equal("audio/audio_10", sound.lastClip.name);
		// In a training game the tap still counts as a jump, but no jump is spent.
		HomeCamera.isTraining = true;
		scene.tap();
		Assert.Equal(2, scene.cameraFollow.currentJumpCount);
		Assert.Equal(1, scene.cameraFollow.gameJump);
		HomeCamera.isTraining = false;
		// With 1 jump left, the first tap brings the count to 3 and the jumps to 0; the second
		// finds none, so the count stays 3 and 0 is saved.
		scene.tap();
		scene.tap();
		Assert.Equal(3, scene.cameraFollow.currentJumpCount);
		Assert.Equal(0, PlayerPrefs.GetInt("game_prefs_jump", -1));
	}

	[Fact]
	public void androidTouchJumpsOncePerTouch () {
		Scene scene = build(5);
		Application.platform = RuntimePlatform.Android;
		scene.startGame();
		for (int round = 0; round < 2; round++) {
			Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
			scene.frames(20);
			// Ending the touch after 20 held frames readies the next one: two touches take 5 jumps
			// down to 3.
			Input.touches[0].phase = TouchPhase.Ended;
			scene.frames(1);
		}
		Assert.Equal(2, scene.cameraFollow.currentJumpCount);
		Assert.Equal(3, scene.cameraFollow.gameJump);
	}

	[Fact]
	public void gemsGiveJumpsByLevel () {
		Scene scene = build(0);
		GemUpdate gem = scene.touchGem(5, false);
		// At the scene's level 3, a gem of 5 gives 6 jumps, not 5.
		Assert.Equal(6, scene.cameraFollow.gameJump);
		// The GameObject was destroyed, so the stub's bool conversion gives false.
		Assert.False(gem.gameObject);
		Assert.Equal("audio/audio_02", sound.lastClip.name);
		Assert.False(scene.touchGem(5, true).gameObject);
		HomeCamera.isTraining = true;
		// In training the gem gives nothing, and the count stays 6.
		scene.touchGem(5, false);
		Assert.Equal(6, scene.cameraFollow.gameJump);
	}

	[Fact]
	public void cameraFollowsOnlyOnceStarted () {
		Scene scene = build(0);
		scene.frames(1);
		Assert.Equal(2f, scene.camera.transform.position.x);
		scene.startGame();
		// Once the game starts, the offset is fixed at 2 − BALL_START_POS_X. Moving the ball to
		// 5.38 and getting a camera x of 7 means that offset is 1.62, that is, a start x of 0.38.
		scene.ball.transform.position = new Vector3(5.38f, 0f, 0f);
		scene.frames(1);
		Assert.Equal(7f, scene.camera.transform.position.x, 4);
	}

	[Fact]
	public void crashEndsGameAndShakesCamera () {
		Scene scene = build(1);
		Rigidbody rigidbody = scene.ball.GetComponent<Rigidbody>();
		// A crash before the game starts does nothing: the body stays non-kinematic and no sound
		// plays.
		scene.hit();
		Assert.False(rigidbody.isKinematic);
		Assert.Null(sound.lastClip);
		scene.startGame();
		// A nonzero velocity, so the test can see the crash zero it.
		rigidbody.velocity = new Vector3(1f, 1f, 0f);
		Vector3 rest = scene.camera.transform.position;
		scene.hit();
		Assert.Equal("audio/audio_06", sound.lastClip.name);
		Assert.Equal(0f, rigidbody.velocity.sqrMagnitude);
		Assert.True(rigidbody.isKinematic);
		Assert.False(scene.ball.GetComponent<SphereCollider>().enabled);
		Assert.False(scene.ball.GetComponent<MeshRenderer>().enabled);
		Assert.True(scene.explosion.activeSelf);
		// After the game is over a tap is ignored, and the jump count stays 0.
		scene.tap();
		Assert.Equal(0, scene.cameraFollow.currentJumpCount);
		Assert.NotEqual(0f, (scene.camera.transform.position - rest).sqrMagnitude);
		// 90 frames (1.8 s) outlast the shake, and the shaker puts the camera back at the position
		// it had when the shake was called.
		scene.frames(90);
		Assert.Equal(0f, (scene.camera.transform.position - rest).sqrMagnitude);
	}

	[Fact]
	public void autoDestroyRemovesWhatFallsBehind () {
		Scene scene = build(0);
		AutoDestroy far = scene.add("Far").AddComponent<AutoDestroy>();
		AutoDestroy near = scene.add("Near").AddComponent<AutoDestroy>();
		far.transform.position = new Vector3(-3.5f, 0f, 0f);
		near.transform.position = new Vector3(-2.5f, 0f, 0f);
		// One frame decides: the object at -3.5 is removed and the one at -2.5 stays.
		scene.frames(1);
		Assert.False(far.gameObject);
		Assert.True(near.gameObject);
	}

	[Fact]
	public void bannerLoadsHidesAndShows () {
		build(0);
		AdManager ads = AdManager.Instance;
		ads.gameObject.SendMessage("Start");
		// The stub raises OnAdLoaded during LoadAd, so the flag is already true without waiting
		// for any frame.
		Assert.True(ads.isBannerLoaded);
		Assert.True(ads.getBannerView().isShown);
		ads.hideAdBanner();
		Assert.False(ads.getBannerView().isShown);
		ads.showAdBanner();
		Assert.True(ads.getBannerView().isShown);
	}

	[Fact]
	public void everyEighthInterstitialShows () {
		build(0);
		// Seven pairs leave the saved count at 7; the eighth pair resets it to 0.
		for (int i = 1; i < AdManager.AD_INST_COUNT; i++) {
			AdManager.Instance.requestAdInterstitial();
			AdManager.Instance.showAdInterstitial();
		}
		Assert.Equal(7, PlayerPrefs.GetInt("game_prefs_adcount", 0));
		AdManager.Instance.requestAdInterstitial();
		AdManager.Instance.showAdInterstitial();
		Assert.Equal(0, PlayerPrefs.GetInt("game_prefs_adcount", 0));
	}

	[Fact]
	public void gotCoinsAddsJumpsOrRemovesAds () {
		Scene scene = build(1);
		AdManager.Instance.gotCoins("4");
		// 1 + 4 = 5, added through CameraFollow.
		Assert.Equal(5, scene.cameraFollow.gameJump);
		Assert.Equal("audio/audio_03", sound.lastClip.name);
		// Where the main camera has no CameraFollow, as on the home scene, the jumps are saved.
		UnityEngine.Object.Destroy(scene.cameraFollow);
		AdManager.Instance.gotCoins("2");
		Assert.Equal(7, PlayerPrefs.GetInt("game_prefs_jump", 0));
		// Removing ads hides the banner, keeps it hidden when showAdBanner is called, and stops
		// the interstitial count from advancing.
		AdManager.Instance.gotCoins(AdManager.HI_FINE_NUM.ToString());
		Assert.False(AdManager.Instance.getBannerView().isShown);
		AdManager.Instance.showAdBanner();
		Assert.False(AdManager.Instance.getBannerView().isShown);
		AdManager.Instance.requestAdInterstitial();
		Assert.Equal(0, PlayerPrefs.GetInt("game_prefs_adcount", 0));
		Assert.Throws<FormatException>(() => AdManager.Instance.gotCoins("ten"));
	}

	[Fact]
	public void audioPlaysEffectsAndRestoresMute () {
		build(0);
		AudioFX.Instance.holeThred(6);
		Assert.Equal("audio/tower_7", sound.lastClip.name);
		Assert.Equal(0.36f, sound.lastVolume);
		PlayerPrefs.SetInt("game_prefs_mute", 1);
		// The mute pref takes effect only when Start runs again.
		AudioFX.Instance.gameObject.SendMessage("Start");
		Assert.True(sound.mute);
	}

	[Fact]
	public void secondSingletonDestroysItself () {
		build(0);
		Scene second = build(0);
		// Both of the second scene's singletons destroyed themselves; the references are still
		// non-null, so GetComponent still works on them.
		Assert.False(second.adManager);
		Assert.False(second.audioFX);
		Assert.True(AdManager.Instance.gameObject);
		Assert.NotSame(second.adManager.GetComponent<AdManager>(), AdManager.Instance);
	}
}
