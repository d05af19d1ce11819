/*
 * Plays one child audio event chosen at random, with each entry's chance set by its Weight
 * relative to the total.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Audio Events/Composite")]
public class CompositeAudioEvent : AudioEvent
{
    [System.Serializable]
    public struct CompositeEntry
    {
        public AudioEvent Event;
        public float Weight;
    }

    public CompositeEntry[] Entries;

    public override void Play(AudioSource source)
    {
        float totalWeight = 0f;
        for (int i = 0; i < Entries.Length; i++)
            totalWeight += Entries[i].Weight;

        // Example: with weights 1 and 3 the total is 4; a random value of 2.5 exceeds 1, drops to
        // 1.5, and the second entry plays.
        float randomValue = Random.Range(0f, totalWeight);

        for (int i = 0; i < Entries.Length; i++)
        {
            // A value equal to the weight selects this entry; with no entries, nothing plays.
            if (randomValue > Entries[i].Weight)
            {
                randomValue -= Entries[i].Weight;
                continue;
            }

            Entries[i].Event.Play(source);
            break;
        }
    }
}
