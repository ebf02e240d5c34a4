/*
 * Plays machine-gun sounds on one AudioSource added in Awake and keeps spin state in static flags
 * shared by every instance. ShootSound rearms the spin-down, SpinUpDown plays it at most once per
 * burst, and SpinDownOver resets the flags 1.669 s later.
 */
using UnityEngine;

public class M249SoundController : MonoBehaviour {
	public AudioClip Shoot;
	private AudioSource audio;
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
    public AudioClip spinup;
    public AudioClip spindown;
    public static bool hasSpinUp=false;
    public static bool bSpinUp=true;
    public static bool bSpinDown=false;
    public static bool hasSpinDown=false;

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
    public void SpinUpDown()
    {
        // hasSpinDown stays true until the next ShootSound because SpinDownOver leaves it
        // unchanged, so later calls return here.
        if (hasSpinDown)
            return;
        Invoke("SpinDownOver", 1.669f);
        hasSpinDown = true;
        bSpinUp = true;
        // The flags and the timer are set before this check, so spin state advances even with
        // sound off.
        if (!GameData.isSound)
            return;
        // Spin-down plays only if the clip last assigned has one of these two names, so after a
        // reload clip nothing plays.
        if("m134-2".Equals(audio.clip.name)||("m134_spinup_0").Equals(audio.clip.name))
        {
            audio.clip = spindown;
            audio.Play();
        }
    }
    private void SpinDownOver()
    {
        bSpinDown = false;
        bSpinUp = true;
        hasSpinUp = false;
    }
    private void SpinUpOver()
    {
        bSpinUp = false;
        hasSpinUp = false;
    }
	public void ShootSound()
	{
        bSpinDown = true;
        hasSpinDown = false;
        if (!GameData.isSound)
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
		Invoke("ClipInSound",1.6f);
	}
	
	public void ClipInSound()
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
