/*
 * Behavior tree action that finds the wagon under the agent, asks it for the between-wagon door
 * toward the target wagon, and moves the shared target onto that door. It also stores the door's
 * exit point, which SetTargetAsVagonDoorExitPoint reads next.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("LD53")]
public class SetTargetAsVagonDoor : Action
{
    public SharedTransform targetVagon;
    public SharedTransform target;
    public SharedTransform betweeVagonExitPoint;

    public override TaskStatus OnUpdate()
    {
        // The same short downward ray as the other wagon tasks, so only ground within 0.2 units
        // below the agent counts.
        Ray ray = new Ray(transform.position + new Vector3(0, 2, 0), Vector3.down);
        int mask = LayerMask.GetMask("agent_walkable");

        RaycastHit info;
        Physics.Raycast(ray, out info, 2.2f, mask);

        if (info.collider)
        {
            var vagonCouple = info.collider.GetComponentInParent<VagonComponent>();

            if (vagonCouple == null)
            {
                return TaskStatus.Failure;
            }

            var betweenVagonDoor = vagonCouple.GetBetweenVagonDoor(targetVagon.Value);
            
            // A null door makes the task fail and leaves the target and the exit point unchanged.
            if(betweenVagonDoor == null)
            {
                return TaskStatus.Failure;
            }

            // Parenting the target to the door keeps it moving with the wagon.
            target.Value.parent = betweenVagonDoor.transform;
            target.Value.position = betweenVagonDoor.transform.position;

            betweeVagonExitPoint.Value = betweenVagonDoor.exitPoint;
            return TaskStatus.Success;
        }
        // With no walkable hit, the task still succeeds but leaves the target and the exit point
        // as they were.
        return TaskStatus.Success;
    }
}
