/*
 * Casts a 4-unit ray down from this object each frame. If any hit belongs to a TrainPart, it
 * parents this object to that part so the object rides along; otherwise it moves the object to the
 * scene root.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{
    void Update()
    {
        CheckGround();
    }

    private void CheckGround()
    {
        RaycastHit[] infos = GetGround();
        TrainPart trainPart = null;
        foreach (RaycastHit info in infos)
        {
            // RaycastAll returns hits in no set order, so when several train parts are below, the
            // first one listed wins, not the nearest.
            trainPart = info.transform.GetComponentInParent<TrainPart>();
            if(trainPart != null)
            {
                break;
            }
        }
        if (trainPart)
        {
            SetInTrain(trainPart.transform);
        }
        else
        {
            SetOnGround();
        }
    }

    private RaycastHit[] GetGround()
    {
        return Physics.RaycastAll(
            new Ray(transform.position, -transform.up),
            4f
        );
    }

    private void SetInTrain(Transform trainPart)
    {
        if (transform.parent == null)
        {
            // A parent is set only when there is none, so crossing from one part to another keeps
            // the first part until ground is reached.
            transform.parent = trainPart;
        }
    }

    private void SetOnGround()
    {
        if (transform.parent != null)
        {
            // Clears any parent, including a parent that this script did not set.
            transform.parent = null;
        }
    }
}
