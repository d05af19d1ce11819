/*
 * Each frame it casts a ray from this object toward the main camera and counts hits on the
 * train_wall layer within 50 units. The count decides which visibility update the struck TrainPart
 * receives. The last struck part is remembered so that a frame with no hits can switch it back.
 */
using UnityEngine;

public class HideTrainChecker : MonoBehaviour
{
    TrainPart m_lastIntersectedTrainPart;

    void Update()
    {
        CheckTrainWallIntersection();
    }

    void CheckTrainWallIntersection()
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        // The target point takes the Conductor's height, so the camera's own height does not tilt
        // the ray.
        cameraPosition.y = Conductor.instance.transform.position.y;

        Vector3 dir = cameraPosition - transform.position;
        Ray ray = new Ray(transform.position, dir);
        var hits = Physics.RaycastAll(ray, 50, LayerMask.GetMask("train_wall"));

        switch (hits.Length)
        {
            // With no hits, the remembered part gets the in-front update again on every such
            // frame. The reference is never cleared.
            case 0:
                if (m_lastIntersectedTrainPart != null)
                    m_lastIntersectedTrainPart.UpdateVisabilityPartsIfConductorInFrontOfTrain();
                break;
            case 1:
                m_lastIntersectedTrainPart = hits[0].transform.GetComponentInParent<TrainPart>();
                m_lastIntersectedTrainPart.UpdateVisabilityPartsIfConductorInTrain();
                break;
            case 2:
                // Two walls between this object and the camera select the behind-train update.
                // Three or more hits leave everything unchanged.
                m_lastIntersectedTrainPart = hits[0].transform.GetComponentInParent<TrainPart>();
                m_lastIntersectedTrainPart.UpdateVisabilityPartsIfConductorBehindTrain();
                break;
            default:
                break;
        }
    }
}
