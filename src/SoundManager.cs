using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource beside it: the effects once, the roulette sound
/// in a loop while the reels spin.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioClip[] Sound = new AudioClip[7];	/// 효과음 (4: reel step, 6: summon)
	public AudioClip RouletteSound;					/// 룰렛 회전음

	AudioSource Source;

	void Start ()
	{
		instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
		Source = GetComponent<AudioSource>();
	}

	public void SoundPlay(int num)
	{
		Source.PlayOneShot(Sound[num]);
	}

	public void RouletteSoundPlay()
	{
		Source.clip = RouletteSound;
		Source.loop = true;
		Source.Play();
	}

	public void RouletteSoundStop()
	{
		Source.Stop();
	}
}
