/*
 * Behavior tree action that shows the sleep emoji, plus the sit animation if the agent has a sit
 * spot, and keeps running while GameTime reports night. When it ends, it hides the emoji and, if
 * there is a spot, frees it and stops sitting.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("LD53")]
public class Sleep : Action
{
    BlobAnimator animator;
    public SharedSitSpot sitSpot;
    public SharedGameObject sleepEmoji;

    public override void OnStart()
    {
        base.OnStart();

        animator = GetComponent<BlobAnimator>();
        sleepEmoji.Value.SetActive(true);
        if(sitSpot.Value != null)
        {
            animator.Sit(true);
        }
    }

    public override TaskStatus OnUpdate()
    {
        // NightTime covers below 6 and above 18, so sleep ends once the timeline reaches 6, or on
        // the first update if it starts during the day.
        if (!GameTime.instance.NightTime())
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Running;
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();

        sleepEmoji.Value.SetActive(false);
        if (sitSpot.Value != null)
        {
            sitSpot.Value.Free();
            animator.Sit(false);
        }
    }
}
