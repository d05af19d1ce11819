/*
 * Moves the character from WASD input while its Movable flag allows it. Each frame it adds the
 * pressed keys to the stored direction, ramps the speed, turns to face the direction and moves.
 * After 20 seconds without movement it raises the wide camera's priority. Direction and speed live
 * in the sibling MoveData, so both carry over between frames.
 */
using UnityEngine;
using Cinemachine;

public class MoveWASD : MonoBehaviour
{
    MoveData m_moveData;

    [SerializeField] Animator m_animator;

    [SerializeField] CinemachineVirtualCamera characterCamera;
    [SerializeField] CinemachineVirtualCamera wideCamera;

    float m_noMoveTime;

    void Start()
    {
        m_moveData = GetComponent<MoveData>();
    }

    void Update()
    {
        // While the character is locked, the idle timer is frozen as well, because UpdateCameras
        // is skipped.
        if (!CanMove()) return;

        UpdateMoveDirection();
        UpdateCurrentSpeed();
        UpdateRotation();
        UpdateMove();
        UpdateCameras();
    }

    public void UpdateCameras()
    {
        // Over 20 seconds of standing still, the wide camera's priority switches to 15; any
        // movement sets it back to 5. The timer is reset in UpdateCurrentSpeed, which runs earlier
        // in the same frame.
        m_noMoveTime += Time.deltaTime;
        if (m_noMoveTime > 20)
        {
            wideCamera.Priority = 15;

        }
        else
        {
            wideCamera.Priority = 5;
        }
    }

    /// <summary>
    /// Pushes the timer past 20, so the next unlocked frame with zero speed raises the wide camera
    /// at once.
    /// </summary>
    public void MaxNoMoveTime() => m_noMoveTime = 9999;

    bool CanMove()
    {
        return gameObject.GetComponent<Movable>().value;
    }

    void UpdateMoveDirection()
    {
        if (Input.GetKey(KeyCode.W))
        {
            // Keys add to last frame's direction rather than replacing it, so turns are gradual.
            // Facing (0,0,1) and pressing A gives (-0.71,0,0.71) on the first frame, and the
            // direction keeps moving toward left on later frames.
            m_moveData.moveDirection += Vector3.forward;
        }
        if (Input.GetKey(KeyCode.A))
        {
            m_moveData.moveDirection += Vector3.left;
        }
        if (Input.GetKey(KeyCode.S))
        {
            m_moveData.moveDirection += Vector3.back;
        }
        if (Input.GetKey(KeyCode.D))
        {
            m_moveData.moveDirection += Vector3.right;
        }
        // Normalizing keeps diagonals from being faster. A zero vector stays zero, and the last
        // facing is then kept.
        m_moveData.moveDirection.Normalize();
    }

    void UpdateCurrentSpeed()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
        {
            m_moveData.currentSpeed += m_moveData.acceleration * Time.deltaTime;
        }
        else
        {
            // Braking is three times faster than speeding up. With the defaults (acceleration 0.1,
            // target 1), reaching full speed takes 10 seconds and stopping takes about 3.3.
            m_moveData.currentSpeed -= m_moveData.acceleration * Time.deltaTime * 3;
        }

        if (m_moveData.currentSpeed > m_moveData.targetSpeed)
            m_moveData.currentSpeed = m_moveData.targetSpeed;

        if (m_moveData.currentSpeed < 0)
            m_moveData.currentSpeed = 0;

        // The animator's move flag follows speed, not keys, so the walk animation continues while
        // the character slows down.
        m_animator.SetBool("move", m_moveData.currentSpeed > 0);
        if (m_moveData.currentSpeed > 0)
        {
            m_noMoveTime = 0;
        }
    }

    void UpdateRotation()
    {
        if (m_moveData.moveDirection != Vector3.zero) transform.forward = m_moveData.moveDirection;
    }

    void UpdateMove()
    {
        transform.position += m_moveData.moveDirection * m_moveData.currentSpeed * Time.deltaTime;
    }
}
