using UnityEngine;

/// <summary>
/// Marker component used to find and track station instances.
/// </summary>
public class Station : MonoBehaviour
{
}
