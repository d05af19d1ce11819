/*
 * Each frame it selects the Interactable that the player can use. A candidate must be able to
 * interact and lie within 2.5 units and 50 degrees of this object's forward direction, both
 * measured on this object's horizontal plane. Selection changes call Deselect on the old object
 * and Select on the new one. OnDrawGizmos draws the same wedge in the editor.
 */
using UnityEngine;

public class InteractWithObject : MonoBehaviour
{
    /// <summary>
    /// This is a half-angle, so the wedge covers 100 degrees in total.
    /// </summary>
    private int m_angleOfView = 50;  // 50 Degree
    private float m_maxDist = 2.5f;

    Interactable m_currentSelected;

    void Start()
    {

    }

    void OnDrawGizmos()
    {
        // The value is doubled and then halved again, so the two gizmo rays sit at ±50 degrees,
        // matching the test in IsPointInsideCone.
        float totalFOV = m_angleOfView * 2;
        float rayRange = m_maxDist;
        float halfFOV = totalFOV / 2.0f;
        Quaternion leftRayRotation = Quaternion.AngleAxis(-halfFOV, Vector3.up);
        Quaternion rightRayRotation = Quaternion.AngleAxis(halfFOV, Vector3.up);
        Vector3 leftRayDirection = leftRayRotation * transform.forward;
        Vector3 rightRayDirection = rightRayRotation * transform.forward;
        Gizmos.DrawRay(transform.position, leftRayDirection * rayRange);
        Gizmos.DrawRay(transform.position, rightRayDirection * rayRange);
        Gizmos.DrawLine(transform.position + leftRayDirection * rayRange, transform.position + rightRayDirection * rayRange);
    }

    void Update()
    {
        Interactable obj = FindObjectForInteract();
        // Select and Deselect run only when the choice changes. This keeps materials and the
        // marker from being reset every frame.
        if (obj != m_currentSelected)
        {
            if (m_currentSelected != null)
                m_currentSelected.Deselect();

            if (obj != null)
                obj.Select();

            m_currentSelected = obj;
        }
    }

    Interactable FindObjectForInteract()
    {
        // The first match in list order wins, not the nearest. Registration order therefore
        // decides between overlapping candidates.
        for (int i = 0; i < Interactable.allInteractableObjects.Count; i++)
        {
            Interactable interactableObject = Interactable.allInteractableObjects[i];
            if (!interactableObject.canInteract) continue;

            Vector3 pos = interactableObject.transform.position;
            // Flattening the height means a tall or raised object is judged only by its horizontal
            // offset.
            pos.y = transform.position.y;
            if (IsPointInsideCone(pos, transform.position, transform.forward, m_angleOfView, m_maxDist))
            {
                return interactableObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Both limits are strict. A point 2 ahead and 2 to the side is at 45 degrees but 2.83 away, so
    /// it is rejected. A point exactly 2.5 away is also rejected.
    /// </summary>
    public static bool IsPointInsideCone(Vector3 point, Vector3 coneOrigin, Vector3 coneDirection, int maxAngle, float maxDistance)
    {
        if ((point - coneOrigin).magnitude < maxDistance)
        {
            Vector3 directionToPoint = point - coneOrigin;
            if (Vector3.Angle(coneDirection, directionToPoint) < maxAngle)
            {
                return true;
            }
        }

        return false;
    }
}
