/*
 * Plays a gun's shot on one AudioSource and its bolt and magazine clips on a second, so those
 * clips don't cut off the shot. A shot schedules a bolt pull 0.6 s later, and ClipSound plays clip
 * out, then clip in 1.1 s later.
 */
using UnityEngine;

public class Juji1SoundController : MonoBehaviour {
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
		
		// This source keeps the Shoot clip set here, because ShootSound never reassigns it.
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
		if(!GameData.isSound)
			return;
		gunAudio.clip = clipout;
		
		gunAudio.Play ();
		Invoke ("ClipInSound",1.1f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
			return;
		gunAudio.clip = clipin;
		
		gunAudio.Play ();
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
