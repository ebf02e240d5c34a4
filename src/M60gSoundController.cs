/*
 * Plays machine-gun sounds through one AudioSource added at runtime, so each Play cuts off the
 * previous clip. ClipSound starts a five-step chain: clipout at 0 s, clipin at 1 s, clipin2 at 2
 * s, clipin3 at 2.5 s and clipin4 at 3 s. Each step rechecks GameData.isSound and ends the chain
 * when sound is off.
 */
using UnityEngine;

public class M60gSoundController : MonoBehaviour {
    public AudioClip Shoot;
    private AudioSource audio;
    public AudioClip clipin;
    public AudioClip clipin2;
    public AudioClip clipin3;
    public AudioClip clipin4;
    public AudioClip clipout;
    public AudioClip boltpull;

    // Use this for initialization
    void Awake()
    {
        audio = gameObject.AddComponent("AudioSource") as AudioSource;
        audio.loop = false;
        audio.playOnAwake = false;
        audio.clip = Shoot;
        audio.volume = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A shot during a reload replaces the current clip, and the next pending reload step then
    /// replaces the shot.
    /// </summary>
    public void ShootSound()
    {
        if (!GameData.isSound)
            return;
        audio.clip = Shoot;
        audio.Play();
    }

    public void ClipSound()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipout;
        audio.Play();
        // Invoke does not cancel earlier schedules, so calling ClipSound again within 3 s runs two
        // chains side by side.
        Invoke("ClipInSound", 1);
    }

    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipin;
        audio.Play();
        Invoke("ClipInSound2", 1);
    }
    public void ClipInSound2()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipin2;
        audio.Play();
        Invoke("ClipInSound3",0.5f );
    }
    public void ClipInSound3()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipin3;
        audio.Play();
        Invoke("ClipInSound4", 0.5f);
    }
    public void ClipInSound4()
    {
        if (!GameData.isSound)
            return;
        audio.clip = clipin4;
        audio.Play();
    }
    public void BoltpullSound()
    {
        if (!GameData.isSound)
            return;
        audio.clip = boltpull;
        audio.Play();
    }
}
