/*
 * Behavior tree condition that moves the shared target onto the inside-train transform and parents
 * it there, so the target follows that transform; it always succeeds.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("LD53")]
public class SetTargetAsInsideTrainTransform : Conditional
{
    public SharedTransform target;
    public SharedTransform insideTrainTransform;

    public override TaskStatus OnUpdate()
    {
        target.Value.parent = insideTrainTransform.Value;
        target.Value.position = insideTrainTransform.Value.position;
        return TaskStatus.Success;
    }
}
