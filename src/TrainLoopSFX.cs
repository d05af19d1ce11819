/*
 * Publishes itself as the static instance on Start, then runs BaseLoopSFX's own Start.
 */
using UnityEngine;
public class TrainLoopSFX : BaseLoopSFX
{
    public static TrainLoopSFX instance;

    public override void Start()
    {
        instance = this;
        base.Start();
    }
}
