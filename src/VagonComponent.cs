/*
 * Helps route through a wagon toward another one by picking whichever of its child end points or
 * between-wagon doors is closer to the destination. Both lookups return null when there are none
 * and the only one when there is one. Otherwise they compare just the first two.
 */
using UnityEngine;

public class VagonComponent : MonoBehaviour
{
    VagonEndPoint[] vagonEndPoints;
    BetweenVagonDoor[] betweenVagonDoors;

    void Start()
    {
        vagonEndPoints = GetComponentsInChildren<VagonEndPoint>();
        betweenVagonDoors = GetComponentsInChildren<BetweenVagonDoor>();
    }

    public Transform GetVagonEndPoint(Transform destinationVagon)
    {
        // Start must have run first, because the arrays are filled there.
        if (vagonEndPoints.Length == 0)
        {
            return null;
        }

        if (vagonEndPoints.Length == 1)
        {
            return vagonEndPoints[0].transform;
        }

        float distance0 = Vector3.Distance(vagonEndPoints[0].transform.position, destinationVagon.position);
        float distance1 = Vector3.Distance(vagonEndPoints[1].transform.position, destinationVagon.position);

        // Ties go to the second entry, e.g. equal distances of 5 and 5 return index 1.
        if (distance0 < distance1)
        {
            return vagonEndPoints[0].transform;
        }

        return vagonEndPoints[1].transform;
    }

    public BetweenVagonDoor GetBetweenVagonDoor(Transform destinationVagon)
    {
        if (betweenVagonDoors.Length == 0)
        {
            return null;
        }

        if (betweenVagonDoors.Length == 1)
        {
            return betweenVagonDoors[0];
        }

        float distance0 = Vector3.Distance(betweenVagonDoors[0].transform.position, destinationVagon.position);
        float distance1 = Vector3.Distance(betweenVagonDoors[1].transform.position, destinationVagon.position);

        if (distance0 < distance1)
        {
            return betweenVagonDoors[0];
        }

        return betweenVagonDoors[1];
    }
}
