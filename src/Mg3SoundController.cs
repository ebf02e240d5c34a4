/*
 * Plays machine-gun sounds on a single AudioSource added at runtime. ClipSound drives a reload
 * through Invoke: clipout, then clipin after 1 s, clipin2 at 2.2 s and clipin3 at 3.7 s. Every
 * step returns early when GameData.isSound is false, which also ends the chain.
 */
using UnityEngine;

public class Mg3SoundController : MonoBehaviour {
	public AudioClip Shoot;
	private AudioSource audio;
    public AudioClip clipin;
    public AudioClip clipin2;
    public AudioClip clipin3;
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
		Invoke("ClipInSound",1);
	}
	
	public void ClipInSound()
	{
		if(!GameData.isSound)
		return;
		audio.clip = clipin;
		audio.Play();
        // Each delay counts from its own step's call, so changing one delay shifts every later
        // step by the same amount.
        Invoke("ClipInSound2", 1.2f);
	}
    public void ClipInSound2()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipin2;
        audio.Play();
        Invoke("ClipInSound3", 1.5f);
    }
    public void ClipInSound3()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipin3;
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
