using Cinemachine;
using UnityEngine;

public class CameraTeleportation : MonoBehaviour
{
    [SerializeField] private CinemachineVirtualCamera m_camera;

    public static CameraTeleportation instance { get; private set; }

    private void OnEnable()
    {
        instance = this;
    }

    public void Teleport()
    {
        // The virtual camera is off while it is moved, so the move is a jump and not a blend; it
        // goes back by the same MAX_X_POS as the train and the road.
        m_camera.enabled = false;
        Vector3 pos = m_camera.transform.position;
        pos.x -= Teleportation.MAX_X_POS;
        m_camera.transform.position = pos;
        m_camera.enabled = true;
    }
}
