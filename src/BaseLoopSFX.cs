/*
 * Fades a looping AudioSource in or out over about three seconds, driven by the playing flag that
 * StartSound and StopSound set. Start must run before StartSound, because it caches the
 * AudioSource that the fade reads each frame.
 */
using UnityEngine;

public class BaseLoopSFX : MonoBehaviour
{
    public bool playing;
    private AudioSource audioSource;

    public virtual void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Volume rises by deltaTime/3 per frame, so a fade from 0 to 1 takes three seconds; the
        // clamp below stops overshoot.
        if(playing && audioSource.volume < 1.0f)
        {
            audioSource.volume += Time.deltaTime / 3.0f;
            if(audioSource.volume > 1.0f)
            {
                audioSource.volume = 1.0f;
            }
        }

        if (!playing && audioSource.volume > 0.0f)
        {
            audioSource.volume -= Time.deltaTime / 3.0f;
            if (audioSource.volume < 0.0f)
            {
                audioSource.volume = 0.0f;
                // Playback stops only when the fade-out reaches zero, not at the moment StopSound
                // is called.
                audioSource.Stop();
            }
        }
    }

    public void StopSound()
    {
        playing = false;
    }

    public void StartSound()
    {
        audioSource.Play();
        // Volume is set to zero after Play, so the sound restarts from silence and fades in.
        audioSource.volume = 0;
        playing = true;
    }
}
