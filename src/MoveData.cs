/*
 * Shared movement state for MoveWASD and TrainMove. currentSpeed ramps toward targetSpeed by
 * acceleration per second along moveDirection.
 */
using UnityEngine;

public class MoveData : MonoBehaviour
{
    public float currentSpeed;
    public float targetSpeed = 1f;
    public float acceleration = 0.1f;
    public Vector3 moveDirection = Vector3.zero;
}
