/*
 * Plays a gangster's gun sounds on one AudioSource added in Awake: the AK47's or the M4A1's shot
 * and reload, as GangsterCS asks for them.
 */
using UnityEngine;

public class GangsterSoundController : MonoBehaviour {
	public AudioClip ak47Shoot;
	public AudioClip ak47Clip;
	public AudioClip m4a1Shoot;
	public AudioClip m4a1Clip;
	private AudioSource audio;

	void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.volume = 1f;
	}

	void PlayClip(AudioClip clip)
	{
		if(!GameData.isSound)
		return;
		audio.clip = clip;
		audio.Play();
	}

	public void AK47ShootSound() { PlayClip(ak47Shoot); }

	public void M4a1ShootSound() { PlayClip(m4a1Shoot); }

	public void AK47ClipSound() { PlayClip(ak47Clip); }

	public void M4a1ClipSound() { PlayClip(m4a1Clip); }
}
