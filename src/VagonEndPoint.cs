/*
 * Marks a wagon end point with a blue wire-sphere gizmo.
 */
using UnityEngine;

public class VagonEndPoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, 0.5f);
    }
}
