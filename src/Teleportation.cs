/*
 * Keeps coordinates bounded: once the train passes x = 300, it shifts the train and the road's
 * children back by 300 on x and calls CameraTeleportation's Teleport, e.g. a train at 301 moves to
 * 1.
 */
using UnityEngine;

public class Teleportation : MonoBehaviour
{
    public const int MAX_X_POS = 300;

    void Update()
    {
        IsNeedTeleportation();
    }

    private void IsNeedTeleportation()
    {
        if (Train.instance.transform.position.x > MAX_X_POS)
        {
            Teleport();
        }
    }

    private void Teleport()
    {
        TeleportTrain();
        Road.instance.Teleport();
        CameraTeleportation.instance.Teleport();
    }

    private void TeleportTrain()
    {
        Vector3 trainPos = Train.instance.transform.position;
        trainPos.x -= MAX_X_POS;
        Train.instance.transform.position = trainPos;
    }
}
