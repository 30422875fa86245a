/*
 * Second audio source for challenge sounds, muted by the same MusicOn preference as MusicS. Start
 * restarts the shared background track and silences this source. The challenge methods play
 * OtherMusic clips by fixed index.
 */
using UnityEngine;
using System.Collections;

public class MusicS2 : MonoBehaviour {
	
	public AudioClip[] OtherMusic;
	private int bgMusicInt;
	public int?  musicOn;
	
	void Awake () {
		
		
		musicOn= PlayerPrefs.GetInt ("MusicOn");
		if(musicOn == 0 || musicOn == null)
		{
			audio.mute = false;
		}else{
			audio.mute = true;
		}


	}
	
	// Use this for initialization
	void Start () {
		GameObject music = GameObject.Find ("Music");
		music.GetComponent<MusicS> ().PlayAgain ();
		audio.Stop ();
	}

	/// <summary>
	/// Plays clip 0, then after its length switches to clip 1 and leaves that playing.
	/// </summary>
	public void ChallengeVoiceOver(){
		float duration = OtherMusic [0].length;
		audio.clip = OtherMusic[0];
		audio.Play ();
		StartCoroutine (ChallengeMusic(duration));
	}

	public void ChallengeWinningMusic(){
		StartCoroutine (ChallengeWinningMusic_());
	}

	/// <summary>
	/// Plays clip 3 once and stops when its length has elapsed.
	/// </summary>
	public IEnumerator ChallengeWinningMusic_(){
		audio.clip = OtherMusic[3];
		audio.Play();
		yield return new WaitForSeconds(OtherMusic[3].length);
		audio.Stop();
	}

	IEnumerator ChallengeMusic(float duration){
		yield return new WaitForSeconds (duration);
		audio.clip = OtherMusic[1];
		audio.Play ();
	}

	public void StopMusic(){
		audio.Stop ();
	}
}
