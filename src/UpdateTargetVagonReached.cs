/*
 * Behavior tree action that sets the reached flag to true only when the wagon under the agent is
 * the target wagon. It succeeds unless the ground hit belongs to no wagon.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("LD53")]
public class UpdateTargetVagonReached : Action
{
    public SharedBool targetVagonReached;
    public SharedTransform targetVagon;

    public override TaskStatus OnUpdate()
    {
        Ray ray = new Ray(transform.position + new Vector3(0, 2, 0), Vector3.down);
        int mask = LayerMask.GetMask("agent_walkable");

        RaycastHit info;
        Physics.Raycast(ray, out info, 2.2f, mask);

        // The flag is cleared first, so every path leaves it false unless the agent stands in the
        // target wagon.
        targetVagonReached.Value = false;

        // Without a hit, the task succeeds with the flag left false.
        if (info.collider)
        {
            var vagonCouple = info.collider.gameObject.GetComponentInParent<VagonComponent>();
            if (vagonCouple == null)
            {
                return TaskStatus.Failure;
            }

            if (vagonCouple.transform == targetVagon.Value)
            {
                targetVagonReached.Value = true;
            }
        }
        return TaskStatus.Success;
    }
}
