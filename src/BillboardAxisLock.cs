/*
 * Faces the camera around the vertical axis only and flips the result 180 degrees; X and Z
 * rotation are forced to zero.
 */
using UnityEngine;

public class BillboardAxisLock : MonoBehaviour
{
    public Camera m_cam;

    private Vector3 baseRotation;

    void Start()
    {
        baseRotation = transform.localEulerAngles;
        m_cam = GameObject.Find("Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(m_cam.transform.position, Vector3.up);
        // Adding 180 to yaw turns the object around, so a LookAt yaw of 30 becomes 210.
        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + 180, 0);
    }
}
