/*
 * Plays one weapon's sounds through a single AudioSource added in Awake, so each new clip replaces
 * whatever was playing. A reload chains clip-out, clip-in and a second clip-in with Invoke, and
 * every step rechecks GameData.isSound.
 */
using UnityEngine;

public class Hk23SoundController : MonoBehaviour {
    public AudioClip Shoot;
	private AudioSource audio;
    public AudioClip clipin;
    public AudioClip clipin2;
    public AudioClip clipout;
    public AudioClip boltpull;

	// Use this for initialization
	void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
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
		// Invoke finds the method by its name string, so renaming ClipInSound quietly breaks the
		// chain. Here clipin starts 1.1 s after clipout, and clipin2 starts at 2.2 s.
		Invoke("ClipInSound",1.1f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipin;
		audio.Play();
		Invoke("ClipInSound2",1.1f);
	}
	public void ClipInSound2()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipin2;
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
