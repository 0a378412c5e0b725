/*
 * Plays one of five sound effects through static methods; each one restarts its AudioSource only
 * when sound is enabled and a scene instance has registered itself in Start.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
	public static SoundPlay instance;
	public AudioSource buttonSource;
	public AudioSource cardSource;
	public AudioSource newGameSource;
	public AudioSource clickSource;
	public AudioSource buttonClickSource;
	// Use this for initialization
	void Start ()
	{
		// Until Start runs, instance is null, so every Play method does nothing.
		instance = this;
	}
	
	public static void PlayButton()
	{
		if(instance && MainMenu.isSound)
		{
			// Stop and then Play restarts the clip from its beginning on each trigger.
			instance.buttonSource.Stop();
			instance.buttonSource.Play();
		}
	}
	public static void PlayCard()
	{
		if(instance && MainMenu.isSound)
		{
			instance.cardSource.Stop();
			instance.cardSource.Play();
		}
	}
	public static	void PlayNewGame()
	{
		if(instance && MainMenu.isSound)
		{
			instance.newGameSource.Stop();
			instance.newGameSource.Play();
		}
	}
	public static	void PlayClick()
	{
		if(instance && MainMenu.isSound)
		{
			instance.clickSource.Stop();
			instance.clickSource.Play();
		}
	}
	public static	void PlayButtonClick()
	{
		if(instance && MainMenu.isSound)
		{
			instance.buttonClickSource.Stop();
			instance.buttonClickSource.Play();
		}
	}
}
