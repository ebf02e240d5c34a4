/*
 * Plays rifle sounds on one AudioSource added in Awake. A reload runs clip-out, then clip-in at
 * 0.25 s, then bolt pull at 0.85 s through chained Invoke calls. Each step rechecks
 * GameData.isSound, so muting during a reload stops the remaining steps.
 */
using UnityEngine;

public class M4SoundController : MonoBehaviour {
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
		Invoke("ClipInSound",0.25f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipin;
		audio.Play();
		// BoltpullSound is public and can also be called on its own, outside the reload chain.
		Invoke("BoltpullSound",0.6f);
	}
	
	public void BoltpullSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = boltpull;
		audio.Play();
	}
}
