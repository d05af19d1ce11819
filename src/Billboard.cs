/*
 * Turns the object to face the scene's GameObject named "Camera" every frame. The camera is looked
 * up by name at start and again whenever the reference is missing. If the rotation fails, the
 * exception is caught and logged, not thrown.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public Camera m_cam;

    void Start()
    {
        FindCamera();
    }

    // Update is called once per frame
    void Update()
    {
        // Retrying the lookup each frame lets the billboard recover if the camera appears after
        // Start.
        if(m_cam == null)
        {
            FindCamera();
        }
        try
        {
            // LookAt points the local forward axis at the camera position, so the object's front
            // faces the viewer.
            transform.LookAt(m_cam.transform.position, Vector3.up);
        }
        catch
        {
            if(m_cam == null)
                Debug.LogError("m_cam == NULL");
            if(this.transform == null)
                Debug.LogError("transform == NULL");
        }
    }

    void FindCamera()
    {
        var camGO = GameObject.Find("Camera");
        if(camGO != null)
        {
            m_cam = camGO.GetComponent<Camera>();
            if(m_cam == null)
            {
                Debug.LogError("cant get Camera. m_cam == NULL");
                return;
            }
        }
        else
        {
            Debug.LogError("cant find Camera. GameObject.Find(Camera) == NULL");
        }
    }
}
