/*
 * Plays a random clip from the list on the given source, with random volume and pitch. A call that
 * comes less than minDelay real seconds after the last play is skipped.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Audio Events/Simple")]
public class SimpleAudioEvent : AudioEvent
{
    /// <summary>
    /// NonSerialized keeps this value out of the saved asset; since the asset is shared, the delay
    /// applies across every source that plays this event.
    /// </summary>
    [System.NonSerialized] private float lastTime;

    public AudioClip[] clips;

    public RangedFloat volume;
    [MinMaxRange(0f, 2f)]
    public RangedFloat pitch;

    [Space(10)]
    [Range(0f, 1f)]
    public float minDelay = 0f;

    public override void Play(AudioSource source)
    {
        if (clips.Length == 0)
            return;

        // Example: with minDelay 0.5 and the last play at 10.0, any call before 10.5 real seconds
        // is ignored; outside play mode the delay is not checked.
        if (Application.isPlaying && minDelay > 0f && lastTime + minDelay > Time.realtimeSinceStartup)
            return;

        // The integer Random.Range excludes its maximum, so the index runs from 0 to clips.Length
        // - 1.
        source.clip = clips[Random.Range(0, clips.Length)];
        source.volume = Random.Range(volume.minValue, volume.maxValue);
        source.pitch = Random.Range(pitch.minValue, pitch.maxValue);
        source.Play();
        lastTime = Time.realtimeSinceStartup;
    }
}
