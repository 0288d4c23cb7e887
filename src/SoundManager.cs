/*
 * Plays the game's music and sound effects from one object that survives scene loads. The first
 * instance to wake becomes instance and is kept, and any later copy destroys its own object. Music
 * runs on source and is started and stopped directly. Every effect method hands its clip, and a
 * pitch where it takes one, to Play, which sends it through effects with PlayOneShot only while
 * GameConfig.instance.isSound is on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public static SoundManager instance;

	// background music
	public AudioSource source;
	// every other clip is played once through this one
	public AudioSource effects;

	public AudioClip readTitle, buttonPlayer, chooseMap, chooseTuck, chooseStick;
	public AudioClip jumpOK, jumpFailed, missedLanding, gotHit, notTuck, backFlop, bellyFlop, stillTuck;
	public AudioClip ok, good, cool, awesome, amazing, perfect, unbelievable, rightOn;
	public AudioClip waterSplash, fireworks, playerHit, coinPickUp, anXu, best, thanksPurchase;

	void Awake()
	{
		if (instance == null) 
		{
			DontDestroyOnLoad (gameObject);
			instance = this;
		} 
		else if (instance != this)
		{
			Destroy (gameObject);
		}
	}

	public void OnBGMusic()
	{
		// Music ignores isSound; the flag mutes only the effects.
		source.Play ();
	}

	public void OffBGMusic()
	{
		source.Stop ();
	}

	void Play(AudioClip clip, float pitch = 1f)
	{
		// GameConfig.instance must be set before the first effect plays, or this line throws
		// NullReferenceException.
		if (!GameConfig.instance.isSound)
		{
			return;
		}
		// The pitch stays on the shared effects source until the next call, and methods without a
		// pitch pass 1, so JumpOK after MissedLanding(1.5f) plays at normal pitch again.
		effects.pitch = pitch;
		effects.PlayOneShot (clip);
	}

	public void ReadTitle() { Play (readTitle); }
	public void ButtonPlayer() { Play (buttonPlayer); }
	public void ChooseMap() { Play (chooseMap); }
	public void ChooseTuck() { Play (chooseTuck); }
	public void ChooseStick() { Play (chooseStick); }

	public void JumpOK() { Play (jumpOK); }
	public void JumpFailed() { Play (jumpFailed); }
	public void MissedLanding(float pitch) { Play (missedLanding, pitch); }
	public void GotHit(float pitch) { Play (gotHit, pitch); }
	public void NotTuck(float pitch) { Play (notTuck, pitch); }
	public void BackFlop(float pitch) { Play (backFlop, pitch); }
	public void BellyFlop(float pitch) { Play (bellyFlop, pitch); }
	public void StillTuck(float pitch) { Play (stillTuck, pitch); }

	public void OK(float pitch) { Play (ok, pitch); }
	public void Good(float pitch) { Play (good, pitch); }
	public void Cool(float pitch) { Play (cool, pitch); }
	public void Awsome(float pitch) { Play (awesome, pitch); }
	public void Amazing(float pitch) { Play (amazing, pitch); }
	public void Perfect(float pitch) { Play (perfect, pitch); }
	public void Unbelievable(float pitch) { Play (unbelievable, pitch); }
	public void RightOn(float pitch) { Play (rightOn, pitch); }

	public void WaterSplashSound() { Play (waterSplash); }
	public void Fireworks() { Play (fireworks); }
	public void PlayerHit() { Play (playerHit); }
	public void CoinPickUp() { Play (coinPickUp); }
	public void AnXu() { Play (anXu); }
	public void Best() { Play (best); }
	public void ThanksPurchase() { Play (thanksPurchase); }
}
