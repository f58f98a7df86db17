/*
 * Loads every sound clip once in Awake into static fields and plays them all through a single
 * AudioSource with PlayOneShot, each at a fixed volume. It uses the same persistent-singleton
 * pattern as AdManager. Start then applies the saved mute setting.
 */
using UnityEngine;

public class AudioFX : MonoBehaviour {
	
	private static AudioFX instance = null;
	public static AudioFX Instance {
		get { return instance; }
	}

	static AudioClip sButtonTap;
	static AudioClip sGemGot;
	static AudioClip sJump;
	static AudioClip sCrash;
	static AudioClip sLevelUp;
	static AudioClip sFail;
	static AudioClip sDing;
	static AudioClip[] sHoleThred;

	/// <summary>
	/// All clips play through this one source, so mute silences every effect at once.
	/// </summary>
	static AudioSource audioSource;


	void Awake() {
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
		// Expects an AudioSource on the same GameObject.
		audioSource = GetComponent<AudioSource>();
		sButtonTap = Resources.Load<AudioClip>("audio/audio_09");
		sGemGot = Resources.Load<AudioClip>("audio/audio_02");
		sJump = Resources.Load<AudioClip>("audio/audio_10");
		sCrash = Resources.Load<AudioClip>("audio/audio_06");
		sLevelUp = Resources.Load<AudioClip>("audio/audio_08");
		sFail = Resources.Load<AudioClip>("audio/audio_01");
		sDing = Resources.Load<AudioClip>("audio/audio_03");
		// Seven clips, so the valid indices for holeThred run from 0 to 6.
		sHoleThred = new AudioClip[7];
		sHoleThred[0] = Resources.Load<AudioClip>("audio/tower_1");
		sHoleThred[1] = Resources.Load<AudioClip>("audio/tower_2");
		sHoleThred[2] = Resources.Load<AudioClip>("audio/tower_3");
		sHoleThred[3] = Resources.Load<AudioClip>("audio/tower_4");
		sHoleThred[4] = Resources.Load<AudioClip>("audio/tower_5");
		sHoleThred[5] = Resources.Load<AudioClip>("audio/tower_6");
		sHoleThred[6] = Resources.Load<AudioClip>("audio/tower_7");
	}

	// Use this for initialization
	void Start () {
		// A stored value of 1 mutes the sound, and any other value, including the default 0,
		// leaves it on.
		mute( PlayerPrefs.GetInt("game_prefs_mute",0) == 1 );
	}
		
	public void mute(bool b) {
		audioSource.mute = b;
	}

	public void buttonTap() {
		audioSource.PlayOneShot(sButtonTap, 1f);
	}

	public void gemGot() {
		audioSource.PlayOneShot(sGemGot, 1f);
	}

	/// <summary>
	/// An index outside 0 to 6 throws an IndexOutOfRangeException.
	/// </summary>
	public void holeThred(int i) {
		audioSource.PlayOneShot(sHoleThred[i], 0.36f);
	}

	public void jump() {
		// Plays at 0.1 volume, quieter than the other effects, most of which play at 1.
		audioSource.PlayOneShot(sJump, 0.1f);
	}

	public void crash() {
		audioSource.PlayOneShot(sCrash, 1f);
	}

	public void levelUp() {
		audioSource.PlayOneShot(sLevelUp, 1f);
	}

	public void fail() {
		audioSource.PlayOneShot(sFail, 1f);
	}

	public void ding() {
		audioSource.PlayOneShot(sDing, 1f);
	}
}
