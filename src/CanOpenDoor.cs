/*
 * Registers this character with the CharactersWhoCanOpenDoor registry while it is enabled and
 * removes it when it is disabled.
 */
using UnityEngine;

public class CanOpenDoor : MonoBehaviour
{
    private void OnEnable()
    {
        // The null check covers the case where this object is enabled before the registry sets its
        // instance; Start registers again, and AddCharacter ignores duplicates.
        if (CharactersWhoCanOpenDoor.instance != null) CharactersWhoCanOpenDoor.instance.AddCharacter(this);
    }

    private void Start()
    {
        CharactersWhoCanOpenDoor.instance.AddCharacter(this);
    }

    private void OnDisable()
    {
        CharactersWhoCanOpenDoor.instance.RemoveCharacter(this);
    }
}
