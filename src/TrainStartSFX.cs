/*
 * Publishes itself as the static instance and plays its AudioSource on request; PlaySFX must come
 * after Start.
 */
using UnityEngine;

public class TrainStartSFX : MonoBehaviour
{
    public static TrainStartSFX instance;

	AudioSource audioSource;

	public void Start ()
	{
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}
	
	public void PlaySFX ()
	{
		audioSource.Play();
	}
}
