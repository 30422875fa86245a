/*
 * Settings-screen music toggle: it reads the persistent Music object's mute state into the toggle,
 * and mutes or unmutes both music sources from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindMusicS : MonoBehaviour
{
	private MusicS music;
	public MusicS2 music2;
	public Toggle musicToggle1;

	void Start(){
		music = GameObject.Find ("Music").GetComponent<MusicS>();
		if (music.audio.mute) {
			musicToggle1.isOn = false;
		} else {
			musicToggle1.isOn = true;
		}
	}

	public void MusicEnabled(){
		if (musicToggle1.isOn) {
			music.audio.mute = false;
			music2.audio.mute = false;
			// Stores the value MusicS and MusicS2 read in Awake, where 0 means music on and 1
			// means muted.
			PlayerPrefs.SetInt ("MusicOn", 0);
		} else {
			music.audio.mute = true;
			music2.audio.mute = true;
			PlayerPrefs.SetInt ("MusicOn", 1);
		}
	}
}
