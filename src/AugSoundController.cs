/*
 * Plays a rifle's shot and reload sounds through one AudioSource added in Awake, so each new clip
 * cuts off the one before it. Reload steps chain by name through Invoke, and each step returns
 * early when GameData.isSound is off, which also ends the chain.
 */
using UnityEngine;

public class AugSoundController : MonoBehaviour {
	public AudioClip Shoot;
	private AudioSource augAudio;
	private float ShootVolume = 1f;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip forearm;
	public AudioClip boltslap;
	
	public AudioClip boltpull;
	
	// Use this for initialization
	void Awake()
	{
		augAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		augAudio.loop = false;
		augAudio.playOnAwake = false;
		augAudio.clip = Shoot;
		augAudio.volume = 1.0f;
	}
	
	
	void Update ()
	{
	
	}
	
	public void ShootSound()
	{
		if(!GameData.isSound)
			return;
		// Replays the shot only when the source is idle or more than 0.11 s into its current clip,
		// which limits restarts under rapid calls.
		if (!augAudio.isPlaying || augAudio.time > 0.11) {
			augAudio.clip = Shoot;
			augAudio.Play ();
		}
	}
	
	public void ClipSound()
	{
		// Chain timing from this call: forearm at 0.3 s, clip out at 1.3 s, clip in at 2.7 s and
		// bolt slap at 3.7 s.
		Invoke("ForearmSound",0.3f);
	}
	
	
	public void ClipSound2()
	{
		if(!GameData.isSound)
			return;
		augAudio.clip = clipout;
		
		augAudio.Play ();
		Invoke ("ClipInSound",1.4f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
			return;
		augAudio.clip = clipin;
		
		augAudio.Play ();
		Invoke ("BoltslapSound",1f);
	}
	
	
	public void ForearmSound()
	{
		if(!GameData.isSound)
			return;
		augAudio.clip = forearm;
		augAudio.Play ();
		Invoke("ClipSound2",1f);
	}
	
	public void BoltslapSound()
	{
		if(!GameData.isSound)
			return;
		augAudio.clip = boltslap;
		augAudio.Play ();
	}
	
	
	
	public void BoltpullSound()
	{
		if(!GameData.isSound)
			return;
		augAudio.clip = boltpull;
		
		augAudio.Play ();
	}
	
	
}
