/*
 * Moves the object back to the train's spawn point whenever its height drops below 0.1.
 */
using UnityEngine;

public class TeleportToTrainIfFall : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (this.transform.position.y < 0.1f)
        {
            this.transform.position = Train.instance.spawnPoint;
        }
    }
}
