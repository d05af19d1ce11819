/*
 * Marks a door between wagons and its exit point, both drawn as yellow wire spheres in the editor.
 */
using UnityEngine;

public class BetweenVagonDoor : MonoBehaviour
{
    /// <summary>
    /// SetTargetAsVagonDoor stores this transform as the point the agent steps out to.
    /// </summary>
    public Transform exitPoint;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 0.5f);
        Gizmos.DrawWireSphere(exitPoint.position, 0.3f);
    }
}
