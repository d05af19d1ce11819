/*
 * Exposes the most recently enabled Conductor as a static instance for other scripts to use.
 */
using UnityEngine;

public class Conductor : MonoBehaviour
{
    public static Conductor instance { get; private set; }

    private void OnEnable()
    {
        instance = this;
    }
}
