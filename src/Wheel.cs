/*
 * Gives a wheel's circumference from its radius, e.g. radius 0.5 gives about 3.14.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    [SerializeField] private float m_radius;
    public float circumference
    {
        get { return 2f * Mathf.PI * m_radius; }
    }
}
