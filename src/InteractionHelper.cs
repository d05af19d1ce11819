/*
 * Publishes the most recently enabled instance as a static singleton, which Interactable moves
 * around as a selection marker.
 */
using UnityEngine;

public class InteractionHelper : MonoBehaviour
{
    public static InteractionHelper instance { get; private set; }

    void OnEnable()
    {
        instance = this;
    }
}
