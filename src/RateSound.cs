/*
 * Handles menu buttons: toggling global audio between full and muted with a matching label,
 * opening links, and loading or reloading scenes after a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateSound : MonoBehaviour
{
	public Text soundText;

	private AudioSource sounder;

	private void Start()
	{
		sounder=GetComponent<AudioSource>();
		soundText.text=(AudioListener.volume==1)?"Sound ON":"Sound OFF";
	}

	public void MoreGames(bool more)
	{
		if(more)
		{
			Application.OpenURL("market://search?q=Elrerex");
		}
		else
		{
			Application.OpenURL("market://details?id=com.elrerex.tractor3D");
		}
	}

	public void SetSound()
	{
		// Only a volume of exactly 1 counts as on; any other value is treated as off and is reset
		// to 1.
		if(AudioListener.volume==1)
		{
			AudioListener.volume=0;
			soundText.text="Sound OFF";
		}
		else
		{
			AudioListener.volume=1;
			soundText.text="Sound ON";
		}
	}

	public void GoLevels(string s)
	{
		sounder.Play();
		Application.LoadLevel(s);
	}
	
	public void RestartGame()
	{
		sounder.Play();
		Application.LoadLevel(Application.loadedLevel);
	}
}
