using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Serializable asset form of an external behavior tree.
    /// </summary>
    [System.Serializable]
    public class ExternalBehaviorTree : ExternalBehavior
    {
    }
}
