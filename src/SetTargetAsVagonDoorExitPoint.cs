/*
 * Behavior tree action that parents the shared target to the exit point stored by
 * SetTargetAsVagonDoor and moves it there, then succeeds. It relies on that earlier task having
 * stored an exit point.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("LD53")]
public class SetTargetAsVagonDoorExitPoint : Action
{
    public SharedTransform target;
    public SharedTransform betweeVagonExitPoint;

    public override void OnStart()
    {
        base.OnStart();
    }

    public override TaskStatus OnUpdate()
    {
        target.Value.parent = betweeVagonExitPoint.Value;
        target.Value.position = betweeVagonExitPoint.Value.position;

        return TaskStatus.Success;
    }
}
