/*
 * Behavior tree action that asks the wagon under the agent for its end point toward the target
 * wagon, then moves the shared target there and parents it so it follows the wagon.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("LD53")]
public class SetTargetAsVagonEndPoint : Action
{
    public SharedTransform targetVagon;
    public SharedTransform target;

    public override TaskStatus OnUpdate()
    {
        Ray ray = new Ray(transform.position + new Vector3(0, 2, 0), Vector3.down);
        int mask = LayerMask.GetMask("agent_walkable");

        RaycastHit info;
        Physics.Raycast(ray, out info, 2.2f, mask);

        // Only agent_walkable ground within 0.2 units below the agent is found, because the ray
        // starts 2 units up and is 2.2 units long.
        if (info.collider)
        {
            var vagonCouple = info.collider.GetComponentInParent<VagonComponent>();
            if (vagonCouple == null)
            {
                return TaskStatus.Failure;
            }

            var endPoint = vagonCouple.GetVagonEndPoint(targetVagon.Value);

            if (endPoint == null)
            {
                // Failing here leaves the target where it was.
                return TaskStatus.Failure;
            }

            target.Value.parent = endPoint;
            target.Value.position = endPoint.position;

            return TaskStatus.Success;
        }
        // With no ground hit, the task succeeds without moving the target.
        return TaskStatus.Success;
    }
}
