/*
 * Door variant that can open only while the train's current speed is exactly zero.
 */
using UnityEngine;

public class DoorDependsOnTrainMovement : Door
{
    MoveData m_trainMoveData;

    protected override void Start()
    {
        base.Start();
        m_trainMoveData = Train.instance.GetComponent<MoveData>();
    }

    protected override void Update()
    {
        // The check runs before base.Update, so the door logic sees this frame's value of
        // m_canBeOpen.
        CheckTrainMoving();
        base.Update();
    }

    private void CheckTrainMoving()
    {
        m_canBeOpen = m_trainMoveData.currentSpeed == 0;
    }
}
