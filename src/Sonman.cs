using UnityEngine;

/// <summary>
/// The game's sounds; each one's AudioClip sits at its index in Sonman.clips.
/// </summary>
public enum Sonnore {
	buy
}

public class Sonman : MonoBehaviour {

	static public Sonman me {
		get; private set;
	}
	public AudioSource source;
	public AudioClip[] clips;

	void Awake () {
		me = this;
	}

	public void play_sound (Sonnore son) {
		source.PlayOneShot (clips [(int)son]);
	}

	public void play_sound (Sonnore son, Vector3 pos) {
		AudioSource.PlayClipAtPoint (clips [(int)son], pos);
	}
}
