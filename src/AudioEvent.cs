/*
 * Asset base type whose subclasses choose and start a sound on a given AudioSource.
 */
using UnityEngine;

public abstract class AudioEvent : ScriptableObject
{
    public abstract void Play(AudioSource source);
}
