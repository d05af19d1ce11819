/*
 * Behavior tree action that sets the target wagon to the train's restaurant wagon and clears the
 * reached flag, so a later check must confirm arrival again; it always succeeds.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("LD53")]
public class SetTargetWagonAsRestaurant : Action
{
    public SharedTransform targetVagon;
    public SharedBool targetVagonReached;

    public override TaskStatus OnUpdate()
    {
        targetVagon.Value = TrainComponent.instance.restaurantWagon;
        targetVagonReached.Value = false;
        return TaskStatus.Success;
    }
}
