/*
 * Holds the current game and sound state; the two-argument ChangeState sets the game state and
 * then hands off to the one-argument form.
 */
using UnityEngine;

/// <summary>
/// The game's state and its sound: ChangeState sets them and plays the sound's clip through this
/// object's AudioSource.
/// </summary>
public class GameManager : SingeltonBase<GameManager> {

	public enum GameState {
		MENU,
		GAMEPLAY,
		TIMEOVER,
		CAMERAROTATION,
		CRASHED,
		LEVELCOMPLETE
	}

	public enum SoundState {
		NONE,
		APPLAUSEMENU,
		APPLAUSESOUND,
		BLASTSOUND,
		BUFALLOSOUND,
		DEERSOUND,
		LEVELFAILSOUND,
		LEVELSUCCESSSOUND,
		METALSOUND,
		SCREAMSOUND,
		TREEFALLINGSOUND,
		VEHICLECOLLISION,
		VEHICLECRASHSOUND,
		WATERSOUND,
		ZEBRASOUND
	}

	GameState gameState;
	SoundState soundState;

	public GameState GetCurrentGameState(){
		return gameState;
	}

	public SoundState GetSoundState(){
		return soundState;
	}

	public void ChangeState(SoundState sound){
		soundState = sound;
		if(sound != SoundState.NONE){
			// Needs an AudioSource on this object; the clip is the resource named after the enum
			// value, so BLASTSOUND loads "BLASTSOUND", and NONE plays nothing.
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load(sound.ToString()));
		}
	}

	public void ChangeState(SoundState sound, GameState state){
		gameState = state;
		ChangeState(sound);
	}

	public void AddCoins(int coins){
		// Adds straight to the shared total, so a negative amount subtracts.
		UserPrefs.totalCoins += coins;
	}
}
