/*
 * Plays UI sound effects through this object's AudioSource and keeps a mute setting in
 * PlayerPrefs, where the "SoundfxOn" key stores 0 for sound on and 1 for muted.
 */
using UnityEngine;
using UnityEngine.UI;
public class Sound : MonoBehaviour {

	public AudioClip[] soundfx;
	public Toggle soundToggle1;
	
	private int? soundfxOn;	
	
	void Awake()
	{
		// GetInt returns 0 when the key is missing, so sound starts unmuted on first run.
		soundfxOn = PlayerPrefs.GetInt("SoundfxOn");
		
		if(soundfxOn == null || soundfxOn == 0)
		{
			audio.mute=false;
			soundToggle1.isOn=true;
		}
		else{
			audio.mute=true;
			soundToggle1.isOn=false;
		}	
	}
	
	public void SoundEnabled()
	{
		if(soundToggle1.isOn)
		{
			audio.mute=false;	
			PlayerPrefs.SetInt ("SoundfxOn",0);
		}
		else
		{
			audio.mute=true;
			PlayerPrefs.SetInt ("SoundfxOn",1);
		}
	}
	/// <summary>
	/// soundfx needs at least four clips, because indices 0, 1 and 3 are played.
	/// </summary>
	public void CardDeal()
	{
		audio.PlayOneShot(soundfx[1]);
	}

	public void ButtonPress()
	{
		audio.PlayOneShot(soundfx[0]);
	}
	
	public void TakeDominancy()
	{
		audio.PlayOneShot(soundfx[3]);
	}
}
