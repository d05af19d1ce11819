/*
 * Shared-variable wrapper for a SitSpot; a SitSpot converts implicitly into a new wrapper.
 */
using System;
using BehaviorDesigner.Runtime;

[Serializable]
public class SharedSitSpot : SharedVariable<SitSpot>
{
    public static implicit operator SharedSitSpot(SitSpot value) { return new SharedSitSpot { mValue = value }; }
}
