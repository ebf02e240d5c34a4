/*
 * Plays the shot on a dedicated AudioSource and the magazine and bolt clips on a second one. A
 * shot is followed by a bolt pull 0.6 s later. A reload runs clip out, then clip in after 1.2 s,
 * then bolt pull after another 1 s, each step scheduled by method name. Any step finding
 * GameData.isSound false returns and drops what follows.
 */
using UnityEngine;

public class Juji4SoundController : MonoBehaviour {
	public AudioClip Shoot;
	private AudioSource shootAudio;
	private AudioSource gunAudio;
	public AudioClip clipin;
	public AudioClip clipout;
	
	public AudioClip boltpull;
	// Use this for initialization
	void Awake()
	{
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1.0f;
		
		shootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		shootAudio.loop = false;
		shootAudio.playOnAwake = false;
		shootAudio.clip = Shoot;
		shootAudio.volume = 1.0f;
	}
	
	
	void Update ()
	{
		
	}
	
	public void ShootSound()
	{
		if(!GameData.isSound)
			return;
		shootAudio.Play();
		Invoke("JujiBoltpullSound",0.6f);
	}

	public void ClipSound()
	{
		// The 0.1 s delay is scheduled even with sound off, because the sound check runs only when
		// ClipSound2 fires.
		Invoke("ClipSound2",0.1f);
	}

	private void ClipSound2()
	{
		if(!GameData.isSound)
			return;
		gunAudio.clip = clipout;
		
		gunAudio.Play ();
		Invoke ("ClipInSound",1.2f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
			return;
		gunAudio.clip = clipin;
		
		gunAudio.Play ();
		Invoke ("JujiBoltpullSound",1f);
	}
	
	public void JujiBoltpullSound()
	{
		if(!GameData.isSound)
			return;

		gunAudio.clip = boltpull;
					
		gunAudio.Play ();
	}
	
	public void BoltpullSound()
	{
		
	}
	
	
}
