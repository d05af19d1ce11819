using System.Collections.Generic;
using UnityEngine;

public class DistanceSitSpot
{
    public float distance;
    public SitSpot spot;
}

/// <summary>
/// Holds the seats in its children and hands out the nearest free one.
/// </summary>
public class SitSpotsArea : MonoBehaviour
{
    public SitSpot[] sitSpots;

    /// <summary>
    /// Returns the closest free seat to the given passenger, or null when every seat is taken. This
    /// does not occupy the seat; the caller has to call Occupy.
    /// </summary>
    public SitSpot GetFreeSitSpot(GameObject passenger)
    {
        List<DistanceSitSpot> sitSpots = new List<DistanceSitSpot> { };
        foreach (SitSpot sitSpot in this.sitSpots)
        {
            if (sitSpot.free)
            {
                sitSpots.Add(new DistanceSitSpot
                {
                    distance = Vector3.Distance(passenger.transform.position, sitSpot.transform.position),
                    spot = sitSpot
                });
            }
        }

        if (sitSpots.Count == 0)
        {
            return null;
        }

        sitSpots.Sort(SortByDistance);

        return sitSpots[0].spot;
    }

    private void OnEnable()
    {
        // The list is rebuilt on every enable. Inactive children are skipped because
        // includeInactive is not passed.
        sitSpots = GetComponentsInChildren<SitSpot>();
    }

    static int SortByDistance(DistanceSitSpot d1, DistanceSitSpot d2)
    {
        return d1.distance.CompareTo(d2.distance);
    }
}
