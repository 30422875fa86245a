/*
 * Plays the first soundfx clip once when ButtonPress is called.
 */
using UnityEngine;

public class SoundIntro : MonoBehaviour
{
    public AudioClip[] soundfx;

    public void ButtonPress()
    {
        audio.PlayOneShot(soundfx[0]);
    }
}
