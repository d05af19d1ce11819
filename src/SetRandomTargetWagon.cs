/*
 * Behavior tree action that picks a random wagon as the new target, unless the agent already
 * stands in that wagon. On success it clears the reached flag. It fails when the agent stands on
 * walkable ground outside any wagon or already in the chosen wagon.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("LD53")]
public class SetRandomTargetWagon : Action
{
    public int test = -1;

    public SharedFloat lastTVChan;
    public SharedTransform targetVagon;
    public SharedBool targetVagonReached;

    public override TaskStatus OnUpdate()
    {
        // lastTVChan is updated even when the task fails below, so a rejected pick still records
        // the time of the attempt.
        lastTVChan.Value = Time.time;
        Transform newWagon = TrainComponent.instance.GetRandomVagon();

        // The ray starts 2 units above the agent and is 2.2 units long, so only agent_walkable
        // surfaces within 0.2 units below its position count.
        Ray ray = new Ray(transform.position + new Vector3(0, 2, 0), Vector3.down);
        int mask = LayerMask.GetMask("agent_walkable");

        RaycastHit info;
        Physics.Raycast(ray, out info, 2.2f, mask);

        // With no hit, the task accepts any random wagon.
        if (info.collider)
        {
            var vagonCouple = info.collider.gameObject.GetComponentInParent<VagonComponent>();
            if (vagonCouple == null)
            {
                return TaskStatus.Failure;
            }

            if (vagonCouple.transform == newWagon)
            {
                return TaskStatus.Failure;
            }
        }

        targetVagon.Value = newWagon;
        targetVagonReached.Value = false;
        return TaskStatus.Success;
    }
}
