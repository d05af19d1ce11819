/*
 * Behavior tree action that plays the sit animation for a random time, 10 to 20 seconds by
 * default, while turning the agent toward the sit spot's forward direction. When the task ends it
 * optionally frees the spot, stops sitting and hides the eat emoji.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("LD53")]
public class SitForSomeTime : Action
{
    public float minSitTime = 10f;
    public float maxSitTime = 20f;
    public float rotationSpeed = 0.5f;

    public bool freeSitSpotOnEnd = true;

    public SharedSitSpot sitSpot;
    public SharedGameObject eatEmoji;

    private float currentSitTime;
    private Vector3 aim;

    BlobAnimator animator;
    public override void OnStart()
    {
        base.OnStart();
        animator = GetComponent<BlobAnimator>();
        animator.Sit(true);
        currentSitTime = Random.Range(minSitTime, maxSitTime);
        // The facing direction is sampled once at start, so the agent does not follow any later
        // turn of the spot.
        aim = sitSpot.Value.transform.forward;
    }

    public override TaskStatus OnUpdate()
    {
        HandyFunctions.RotateTowards(transform, aim, rotationSpeed);

        // The countdown uses frame time; for example, 12 seconds at 60 frames per second lasts
        // about 720 updates.
        currentSitTime -= Time.deltaTime;
        if (currentSitTime < 0)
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

        // With freeSitSpotOnEnd off, the spot stays taken after the agent stands up.
        if (freeSitSpotOnEnd)
        {
            sitSpot.Value.Free();
        }
        animator.Sit(false);

        if (eatEmoji.Value != null)
        {
            eatEmoji.Value.SetActive(false);
        }
    }
}
