/*
 * Behavior tree condition that sets lastWanderTime to the current time plus 0 to 5 random seconds
 * and always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("LD53")]
public class ResetWander : Conditional
{
    public SharedFloat lastWanderTime;
    public override TaskStatus OnUpdate()
    {
        lastWanderTime.Value = Time.time + Random.Range(0.0f, 5f);
        return TaskStatus.Success;
    }
}
