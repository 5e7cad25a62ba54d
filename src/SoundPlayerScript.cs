/*
 * Plays sound effects from a growing pool of AudioSources on this object. PlaySound takes an idle
 * source or adds one, then sets clip, pitch and a volume scaled by the master volume field. Update
 * copies the sound setting from the global holder into soundOn every frame, and that flag gates
 * PlaySound. SoundOn instead mutes or unmutes everything through AudioListener.volume, independent
 * of soundOn.
 */
using UnityEngine;

public class SoundPlayerScript : MonoBehaviour {

	public bool soundOn = true;
	public float volume = 1.0f;
	
	//audioClips
	public AudioClip aZombieGeneric01;
	public AudioClip aZombieGeneric02;
	public AudioClip aZombieGeneric03;
	
	public AudioClip aZombieHit01;
	public AudioClip aZombieHit02;
	public AudioClip aZombieHit03;
	
	public AudioClip aWeaponHitZombie;
	public AudioClip aWeaponHitWall;
	public AudioClip aWeaponHitMetal;
	public AudioClip aBomb;
	public AudioClip aKnifeThrow;
	public AudioClip aCannonShot;
	public AudioClip aShurikenThrow;
	
	public AudioClip aBossZombie01;
	public AudioClip aBossZombie02;
	public AudioClip aBossZombie03;
	public AudioClip aBossExplosion;
	//audioClips end
	
	private GlobalVarHolderScript gvh;
	
	private AudioSource[] audioSources;
	
	// Use this for initialization
	void Start () {
		audioSources = GetComponents<AudioSource>();
		gvh = GameGlobals.GetGVH();
	}
	
	/// <summary>
	/// Plays the first AudioSource with whatever clip it already has, so Start must have run and
	/// the object needs at least one source.
	/// </summary>
	void PlayGo()
	{
		audioSources[0].Play();
	}
	
	public void PlaySound(AudioClip clip, float pitch = 1, float volume = 1) {
		if(!soundOn) return;
		AudioSource audio = getAudioSource();
		
		audio.clip = clip;
		audio.pitch = pitch;
		// Example: a volume field of 0.8 and an argument of 0.5 give 0.4. The parameter hides the
		// field, hence this.volume.
		audio.volume = this.volume;
		audio.volume *= volume;
		audio.Play();
	}
	
	/// <summary>
	/// Returns the first idle source, or adds a new one, which joins the array for the next search.
	/// </summary>
	private AudioSource getAudioSource() {
		foreach (AudioSource source in audioSources) {
			if(!source.isPlaying) {
				source.Play();
				return source;
			}
		}
		print ("No more audio sources! Adding more.");
		AudioSource newSource = gameObject.AddComponent<AudioSource>();
		// The array is reread so later searches include the added source; it only ever grows.
		audioSources = GetComponents<AudioSource>();
		return newSource;
	}
	
	public void SoundOn(bool on) {
		if(on)
			AudioListener.volume = 1.0f;
		else
			AudioListener.volume = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Any value set on soundOn directly is replaced on the next frame.
		soundOn = gvh.sound;
	}
}
