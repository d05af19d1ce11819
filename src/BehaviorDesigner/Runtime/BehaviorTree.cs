using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Concrete tree component that can be added from the component menu.
    /// </summary>
    [AddComponentMenu("Behavior Designer/Behavior Tree")]
    public class BehaviorTree : Behavior
    {
    }
}
