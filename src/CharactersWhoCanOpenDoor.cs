/*
 * Keeps a list of characters that can open doors and counts how many stand within a radius of a
 * point, measured on the horizontal plane only. Characters add and remove themselves, and the last
 * registry enabled becomes the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharactersWhoCanOpenDoor : MonoBehaviour
{
    public static CharactersWhoCanOpenDoor instance { get; private set; }

    private void OnEnable()
    {
        instance = this;
    }

    public void AddCharacter(CanOpenDoor character)
    {
        // Duplicates are skipped because CanOpenDoor may register from both OnEnable and Start.
        if (!m_characters.Contains(character))
        {
            m_characters.Add(character);
        }
    }

    public void RemoveCharacter(CanOpenDoor character)
    {
        m_characters.Remove(character);
    }

    public int GetCharacterCountInRadius(Vector3 point, float radius)
    {
        int count = 0;
        foreach(CanOpenDoor character in m_characters)
        {
            // Height is dropped, so a character 2 units above the point at a horizontal distance
            // of 1 still counts for a radius of 1.5.
            Vector3 flatPoint = new Vector3(point.x, 0, point.z);
            Vector3 flatCharacter = new Vector3(character.transform.position.x, 0, character.transform.position.z);
            // The comparison is strictly less than, so a character exactly on the radius is not
            // counted.
            if (Vector3.Distance(flatPoint, flatCharacter) < radius)
            {
                count++;
            }
        }
        return count;
    }

    List<CanOpenDoor> m_characters = new List<CanOpenDoor>();
}
