/*
 * Plays the button clip once without stopping the current sound, and loops the background music on
 * the same AudioSource; Boot sets all three fields.
 */
using UnityEngine;

public class Sound_Controller : MonoBehaviour
{
	public AudioSource ref_Audio_Source;
	public AudioClip ref_Btn_Clip;
	public AudioClip ref_BG_Music;

	public void _BtnSound()
	{
		this.ref_Audio_Source.PlayOneShot(this.ref_Btn_Clip);
	}

	public void Play_backGroundMusic()
	{
		this.ref_Audio_Source.clip = this.ref_BG_Music;
		this.ref_Audio_Source.loop = true;
		this.ref_Audio_Source.Play();
	}
}
