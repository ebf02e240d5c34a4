/*
 * Plays a zombie's idle, attack and death sounds, each picked at random from its clip array. Awake
 * adds two AudioSources. Idle groans and the death sound share one, so a death call cuts off a
 * groan and then blocks new groans while it plays; attacks use the other. Each method does nothing
 * while GameData.isSound is false.
 */
using UnityEngine;

public class ZBSound : MonoBehaviour
{
    AudioSource zombieAudio;
    AudioSource zombieAttackAudio;
    public AudioClip[] zombieSound;
    public AudioClip[] zombieDie;
    public AudioClip[] zombieAttack;

    // Use this for initialization
    void Awake()
    {
        zombieAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        zombieAudio.loop = false;
        zombieAudio.playOnAwake = false;
        zombieAudio.volume = 1f;

        zombieAttackAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        zombieAttackAudio.loop = false;
        zombieAttackAudio.playOnAwake = false;
        zombieAttackAudio.volume = 1f;
    }

    void Update()
    {
    }

    public void ZombieSound()
    {
        if (!GameData.isSound)
            return;

        if (!zombieAudio.isPlaying)
        {
            zombieAudio.clip = zombieSound[UnityEngine.Random.Range(0, zombieSound.Length)];
            zombieAudio.Play();
        }
    }

    public void ZombieAttackSound()
    {
        if (!GameData.isSound)
            return;

        // Restarts on every call, even when an attack clip is still sounding.
        zombieAttackAudio.clip = zombieAttack[UnityEngine.Random.Range(0, zombieAttack.Length)];
        zombieAttackAudio.Play();
    }

    public void ZombieDieSound()
    {
        if (!GameData.isSound)
            return;

        zombieAudio.clip = zombieDie[UnityEngine.Random.Range(0, zombieDie.Length)];
        zombieAudio.Play();
    }
}
