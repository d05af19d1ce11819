/*
 * Provides a static helper that turns a transform about the world Y axis toward a direction by at
 * most rotationSpeed degrees per call. It returns true once the two are within 1 degree.
 */
using UnityEngine;

public class HandyFunctions : MonoBehaviour
{
    static public bool RotateTowards(Transform transform, Vector3 targetRotation, float rotationSpeed)
    {
        // Determine which direction to rotate towards
        float angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(targetRotation, transform.forward), -1f, 1f)) * 180 / Mathf.PI;

        // Acos gives only an unsigned angle from 0 to 180, and the sign of the cross product's y
        // picks the side. For forward (0,0,1) and target (1,0,0), cross.y is -1, so the angle
        // becomes +90 and yaw increases.
        Vector3 cross = Vector3.Cross(targetRotation, transform.forward);
        angle *= Mathf.Sign(-cross.y);

        float step = 0;

        // The step is capped at rotationSpeed. With angle 90 and speed 5 the step is 5, and with
        // angle 3 it is 3.
        if (Mathf.Abs(angle) > Mathf.Abs(rotationSpeed))
        {
            step = rotationSpeed * Mathf.Sign(angle);
        }
        else
        {
            step = angle;
        }

        // Under 1 degree nothing is rotated and the caller is told the turn is done. This test
        // runs against the angle before the step is applied.
        if (Mathf.Abs(angle) < 1f)
        {
            return true;
        }
        else
        {
            // Rotate the forward vector towards the target direction by one step
            if (angle > 0 || angle < 0)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + step, transform.eulerAngles.z);
            }

            return false;
        }
    }
}
