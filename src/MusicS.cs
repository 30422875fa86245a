/*
 * Plays the background music that persists across scenes. Awake restores the mute state and track
 * index from PlayerPrefs. Start plays that track, and UI callbacks change mute, track or pause
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MusicS : MonoBehaviour {
	
	public AudioClip[] bgMusic;
	private int bgMusicInt;
	public AudioClip[] OtherMusic;
	public Toggle musicToggle1;
	public Toggle musicToggle2;
	public int?  musicOn;

	void Awake () {
	
		
		// A missing MusicOn key reads as 0, so a first run starts unmuted; 1 means muted.
		musicOn= PlayerPrefs.GetInt ("MusicOn");
		if(musicOn == 0 || musicOn == null)
		{
			audio.mute = false;
			musicToggle1.isOn = true;
		}else{
			audio.mute = true;
			musicToggle1.isOn = false;
		}
		
		bgMusicInt = PlayerPrefs.GetInt ("BGMusic");
		
		// Kept across scene loads so that FindMusicS and MusicS2 can find it by the name Music.
		DontDestroyOnLoad(gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Use this for initialization
	void Start () {
		print ("SHOULD START");
		audio.clip = bgMusic [bgMusicInt];
		audio.Play ();
	}
	
	
	
	public void MusicEnabled(){
		if (musicToggle1.isOn) {
			audio.mute = false;
		
			PlayerPrefs.SetInt ("MusicOn", 0);
		} else {
			audio.mute = true;
			PlayerPrefs.SetInt ("MusicOn", 1);
		}
	}

	public void MusicSelection(int num){
		bgMusicInt = num;
		PlayerPrefs.SetInt ("BGMusic", num);
		audio.clip = bgMusic [bgMusicInt];
		audio.Play ();
	}
	
	
	public void AudioPause(){
		audio.Pause ();
	}
	
	public void AudioPlay(){
		audio.Play ();
	}
	
	public void PlayAgain(){
		audio.clip = bgMusic [bgMusicInt];
		audio.Play ();
	}
	
	public void Applause(){
		StartCoroutine (Applause_ ());
		audio.clip = OtherMusic [0];
		audio.Play ();
	}
	
	/// <summary>
	/// Stops after one play of the applause clip. The background track returns only when PlayAgain
	/// or MusicSelection sets it again.
	/// </summary>
	IEnumerator Applause_(){
		audio.clip = OtherMusic [0];
		audio.Play ();
		yield return new WaitForSeconds(OtherMusic[0].length);
		audio.Stop();
	}
}
