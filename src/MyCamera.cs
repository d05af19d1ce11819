/*
 * On enable, it stores itself in a private static field and makes its Camera render a depth
 * texture, which shaders can then sample.
 */
using UnityEngine;

public class MyCamera : MonoBehaviour
{
    private static MyCamera m_instance;
    private Camera m_cam;
    private bool m_inited;

    private void OnEnable()
    {
        m_instance = this;
        m_cam = GetComponent<Camera>();
        m_cam.depthTextureMode = DepthTextureMode.Depth;
    }
}
