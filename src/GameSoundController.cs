/*
 * Plays the game's interface and player sounds in answer to Messenger events. Awake adds three
 * AudioSources to this object and registers each handler under its event name. The button, medkit,
 * money and switch sounds share one source, while dry fire and death each have their own. The
 * shared-source handlers and dryFire return at once when GameData.isSound is false.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour
{
    public AudioSource dieAudio;
    public AudioClip button;
    AudioSource commonAudio;
    private float buttonVolume = 1f;
    public AudioClip dryFireClip;
    AudioSource dryFireAudio;

    public AudioClip[] dieClips;
    private float dryFireVolume = 1f;
    public AudioClip[] Shoot;//射击音效集
    public AudioClip clipin;//换弹夹1
    public AudioClip clipout;//换弹夹2
    public AudioClip drinkMedkit;
    public AudioClip moneyTake;
    public AudioClip switchShot;
    public AudioClip ak47ShootClip;
    public AudioClip ak47ClipinClip;
    public AudioClip ak37ClipoutClip;

    void Awake()
    {
        //commonAudio
        commonAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        commonAudio.loop = false;
        commonAudio.playOnAwake = false;
        commonAudio.clip = button;
        commonAudio.volume = buttonVolume;
        commonAudio.rolloffMode = AudioRolloffMode.Linear;

        dieAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        dieAudio.loop = false;
        dieAudio.playOnAwake = false;
        dieAudio.clip = button;
        dieAudio.volume = buttonVolume;
        dieAudio.rolloffMode = AudioRolloffMode.Linear;

        //Message
        Messenger.AddListener("buttonClick", buttonClick);

        //dryFireAudio
        dryFireAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        dryFireAudio.loop = false;
        dryFireAudio.playOnAwake = false;
        dryFireAudio.clip = dryFireClip;
        dryFireAudio.volume = dryFireVolume;
        dryFireAudio.rolloffMode = AudioRolloffMode.Linear;

        //Message
        Messenger.AddListener("dryFire", dryFire);

        Messenger.AddListener("DrinkMedkitSound", DrinkMedkitSound);
        Messenger.AddListener("MoneyTakeSound", MoneyTakeSound);
        Messenger.AddListener("DrinkMedkitSound", DrinkMedkitSound);
        Messenger.AddListener("SwitchShotSound", SwitchShotSound);

        Messenger.AddListener("PlayGDie", PlayGDie);
    }

    void Update()
    {
    }

    public void buttonClick()
    {
        if (!GameData.isSound)
            return;

        // Setting a new clip stops whatever commonAudio was playing, and Play starts the new clip
        // from the beginning, so any of these four sounds cuts off the previous one.
        commonAudio.clip = button;
        commonAudio.Play();
    }

    public void DrinkMedkitSound()
    {
        if (!GameData.isSound)
            return;

        commonAudio.clip = drinkMedkit;
        commonAudio.Play();
    }

    public void MoneyTakeSound()
    {
        if (!GameData.isSound)
            return;

        commonAudio.clip = moneyTake;
        commonAudio.Play();
    }

    public void SwitchShotSound()
    {
        if (!GameData.isSound)
            return;

        commonAudio.clip = switchShot;
        commonAudio.Play();
    }

    public void dryFire()
    {
        if (!GameData.isSound)
            return;

        // Repeated dry-fire events do not restart the clip while it is still sounding; the clip
        // plays out and those events are dropped.
        if (!dryFireAudio.isPlaying)
            dryFireAudio.Play();
    }

    public void PlayGDie()
    {
        // A new death sound starts only after the current one has ended.
        if (dieAudio.isPlaying)
            return;
        // Random.Range with int bounds excludes the maximum, so any index from 0 to Length-1 can
        // be picked; dieClips needs at least one clip or the index is out of range.
        dieAudio.clip = dieClips[UnityEngine.Random.Range(0, dieClips.Length)];
        dieAudio.Play();
    }
}
