/*
 * Runs the menu music and the hit, footstep and praise sounds. Start gives this object five
 * AudioSources and registers PlayHit, PlayMenuSoundAudio and PlayNiceSound with Messenger, while
 * footStep is called directly. Update polls GameData.gameState every frame to keep the looping
 * menu music paused during gameplay and, elsewhere, playing or stopped according to
 * GameData.isSound.
 */
using UnityEngine;

public class GameSoundController2 : MonoBehaviour
{
    AudioSource commonAudio;

    public AudioClip[] hit;
    AudioSource hitAudio;
    float PlayRadioTime;     


    //Background menu sound                         
    public AudioClip menuSound;
    AudioSource menuSoundAudio;


    //Foot sound
    public AudioClip[] footStepClips;
    AudioSource footStepAudio;
    float footStepVolume = 1f;
    /// <summary>
    /// index is the next footstep clip to play and st is the step added after each play; together
    /// they walk the clip array back and forth.
    /// </summary>
    int index;
    int st = 1;

    public AudioClip[] nices;//n个好评中的音效
    public AudioSource niceAudio;

    /// <summary>
    /// Reads hit[0], footStepClips[0] and nices[0], so each of those arrays needs at least one clip
    /// before Start runs.
    /// </summary>
    void Start()
    {
        //commonAudio
        commonAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        commonAudio.loop = false;
        commonAudio.playOnAwake = false;
        commonAudio.clip = menuSound;
        commonAudio.volume = 1f;
        commonAudio.rolloffMode = AudioRolloffMode.Linear;

        hitAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        hitAudio.loop = false;
        hitAudio.playOnAwake = false;
        hitAudio.clip = hit[0];
        hitAudio.volume = 1f;
        hitAudio.rolloffMode = AudioRolloffMode.Linear;

        Messenger.AddListener("PlayHit", PlayHit);

        //menuSoundAudio
        menuSoundAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        menuSoundAudio.loop = true;
        menuSoundAudio.playOnAwake = false;
        menuSoundAudio.clip = menuSound;
        menuSoundAudio.volume = 1f;
        menuSoundAudio.rolloffMode = AudioRolloffMode.Linear;

        //Message
        Messenger.AddListener("PlayMenuSoundAudio", PlayMenuSoundAudio);

        //footStepAudio
        footStepAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        footStepAudio.loop = false;
        footStepAudio.playOnAwake = false;
        footStepAudio.clip = footStepClips[0];
        footStepAudio.rolloffMode = AudioRolloffMode.Linear;
        footStepAudio.volume = footStepVolume;

        niceAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        niceAudio.loop = false;
        niceAudio.playOnAwake = false;
        niceAudio.clip = nices[0];
        niceAudio.volume = 1f;
        niceAudio.rolloffMode = AudioRolloffMode.Linear;

        Messenger.AddListener("PlayNiceSound", PlayNiceSound);
    }

    public void PlayHit()
    {
        if (!GameData.isSound)
            return;

        // A hit is skipped while another is still sounding, so hits do not stack; otherwise any
        // clip from hit may be chosen at random.
        if (hitAudio.isPlaying)
            return;
        hitAudio.clip = hit[UnityEngine.Random.Range(0, hit.Length)];
        hitAudio.Play();
    }

    public void PlayMenuSoundAudio()
    {
        if (!GameData.isSound)
            return;

        menuSoundAudio.Play();
    }

    void Update()
    {
        // During gameplay the music is paused rather than stopped. In any other state the sound
        // setting decides each frame between starting it and stopping it.
        if (GameData.gameState == GameState.GAMEPLAY)
        {
            if (menuSoundAudio.isPlaying)
                menuSoundAudio.Pause();
        }
        else
        {
            if (GameData.isSound)
            {
                if (!menuSoundAudio.isPlaying)
                    menuSoundAudio.Play();
            }
            else
            {
                if (menuSoundAudio.isPlaying)
                    menuSoundAudio.Stop();
            }
        }
    }


    public void footStep()
    {
        if (!GameData.isSound)
            return;

        if (!footStepAudio.isPlaying)
        {
            footStepAudio.clip = footStepClips[index];
            footStepAudio.Play();
            // Bounces between 0 and 3: starting from 0 the clips play as 0,1,2,3,2,1,0,1 and so
            // on, so footStepClips needs at least four entries. A new step starts only once the
            // previous one has finished.
            if (index >= 3)
                st = -1;
            else if (index <= 0)
                st = 1;
            index += st;
        }
    }

    public void PlayNiceSound()
    {
        niceAudio.clip = nices[UnityEngine.Random.Range(0, nices.Length)];
        niceAudio.Play();
    }
}
