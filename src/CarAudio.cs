/*
 * Plays the object's AudioSource while enabled and stops it when disabled.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour
{
	private void OnEnable()
	{
		GetComponent<AudioSource>().Play();
	}

	private void OnDisable()
	{
		GetComponent<AudioSource>().Stop();
	}
}
