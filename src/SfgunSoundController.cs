/*
 * Plays one weapon's shot, reload and bolt sounds on a single AudioSource added in Awake.
 * ClipSound plays clipout and schedules clipin 1.5 s later, and that step is skipped if sound was
 * switched off in the meantime.
 */
using UnityEngine;

public class SfgunSoundController : MonoBehaviour {
	public AudioClip Shoot;
	private AudioSource audio;
	
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;

	// Use this for initialization
	void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		// Shoot is assigned in advance, but nothing plays until a method calls Play, because
		// playOnAwake is off.
		audio.clip = Shoot;
		audio.volume = 1f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShootSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = Shoot;
		audio.Play();	
	}
	
	public void ClipSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipout;
		audio.Play();
		Invoke("ClipInSound",1.5f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipin;
		audio.Play();
	}
	
	public void BoltpullSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = boltpull;
		audio.Play();
	}
}
