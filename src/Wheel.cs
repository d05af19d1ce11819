using UnityEngine;

public class Wheel : MonoBehaviour
{
    [SerializeField] private float m_radius;
    public float circumference
    {
        // For example, a radius of 0.5 gives a circumference of about 3.14 units.
        get { return 2f * 3.1415926535897931f * m_radius; }
    }
}
