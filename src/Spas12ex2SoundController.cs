/*
 * Plays shotgun sounds on one AudioSource. The last shot is followed 0.5 s later by the
 * bolt-pull clip. A reload plays clipout, then clipin after 1.5 s, and InsertshellSound plays
 * clipin by itself.
 */
using UnityEngine;

public class Spas12ex2SoundController : MonoBehaviour {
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
        // A new shot drops the earlier shot's bolt pull, so only the last shot's plays.
        CancelInvoke("BoltpullSound");
        Invoke("BoltpullSound", 0.5f);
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
	
	public void InsertshellSound()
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
