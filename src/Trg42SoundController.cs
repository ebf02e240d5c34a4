/*
 * Plays rifle sounds on two AudioSources added in Awake. gunAudio2 keeps the Shoot clip and only
 * plays shots, while gunAudio switches between reload and bolt clips, so a bolt pull never cuts
 * off a shot. A shot schedules JujiBoltpullSound 0.6 s later, and a reload plays clipout, then
 * clipin at 1.4 s and the bolt at 2.2 s.
 */
using UnityEngine;

public class Trg42SoundController : MonoBehaviour {
    public AudioClip Shoot;
    private AudioSource gunAudio;
    private AudioSource gunAudio2;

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
        gunAudio.volume = 1f;

        gunAudio2 = gameObject.AddComponent("AudioSource") as AudioSource;
        gunAudio2.loop = false;
        gunAudio2.playOnAwake = false;
        gunAudio2.clip = Shoot;
        gunAudio2.volume = 1f;
        gunAudio2.clip = Shoot;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShootSound()
    {
        if (!GameData.isSound)
            return;
        // No clip is assigned here, so this relies on gunAudio2 still holding Shoot from Awake,
        // and Shoot must be set before Awake runs.
        gunAudio2.Play();
        Invoke("JujiBoltpullSound", 0.6f);
    }

    public void ClipSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipout;
        gunAudio.Play();
        Invoke("ClipInSound", 1.4f);
    }

    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipin;
        gunAudio.Play();
        Invoke("JujiBoltpullSound", 0.8f);
    }
    public void JujiBoltpullSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = boltpull;
        gunAudio.Play();
    }
    public void BoltpullSound()
    {
    }
}
