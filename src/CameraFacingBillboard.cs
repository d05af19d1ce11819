/*
 * Aligns the object with the camera's rotation, so it faces the view plane rather than the camera
 * position.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    private Camera m_camera;
    private bool m_cameraFound;

    private void Start()
    {
        m_camera = GameObject.Find("Camera").GetComponent<Camera>();
        m_cameraFound = m_camera != null;
    }

    /// <summary>
    /// Running in LateUpdate applies the alignment after every Update in this frame has run.
    /// </summary>
    void LateUpdate()
    {
        if (!m_cameraFound)
        {
            return;
        }
        transform.LookAt(transform.position + m_camera.transform.rotation * Vector3.forward,
            m_camera.transform.rotation * Vector3.up);
    }
}
