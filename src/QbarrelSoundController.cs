/*
 * Plays weapon sounds through one AudioSource created in Awake. ClipSound schedules clipin 0.8 s
 * later and clipin2 1.5 s after that, at 2.3 s. Each step is skipped, ending the chain, when
 * GameData.isSound is false.
 */
using UnityEngine;

public class QbarrelSoundController : MonoBehaviour {
    public AudioClip Shoot;
    private AudioSource audio;
    public AudioClip clipin;
    public AudioClip clipin2;
    public AudioClip clipout;
    public AudioClip boltpull;

	// Use this for initialization
	void Awake () {
		// AddComponent gives each instance its own AudioSource, so the GameObject needs none set
		// up beforehand.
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
		Invoke("ClipInSound",0.8f);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipin;
		audio.Play();
        Invoke("ClipInSound2", 1.5f);
	}
    public void ClipInSound2()
    {
        if (!GameData.isSound)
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
