/*
 * One object, made when Instance is first read and spared by scene loads, holds an AudioSource and
 * six clips loaded in Awake. SoundPlay picks a clip by enum value and checks GameDataManager's
 * sound setting on every call, so a change to it counts from the next sound.
 */
using UnityEngine;

/// <summary>
/// Plays the effect sounds, kept across scenes; silent while the sound is removed.
/// </summary>
public class SoundManager : MonoBehaviour {

	static SoundManager instance;
	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("SoundManager").AddComponent<SoundManager> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}

	public enum EffectSoundList{ button, CardGet, CardUp, CardRest, LevelUp, Arrow };

	AudioSource audioSource;
	AudioClip[] clips;

	void Awake () {
		audioSource = gameObject.AddComponent<AudioSource> ();
		clips = new AudioClip[6];
		for (int a = 0; a < clips.Length; a++)
			clips [a] = Resources.Load<AudioClip> ("Sound/" + ((EffectSoundList)a).ToString ());
	}

	public void SoundPlay (EffectSoundList sound) {
		if (GameDataManager.Instance.GetRemoveSound ())
			return;
		audioSource.PlayOneShot (clips [(int)sound]);
	}
}
