/*
 * Publishes itself as the global Train instance on enable and exposes the world position of its
 * spawn-point transform.
 */
using UnityEngine;

public class Train : MonoBehaviour
{
    [SerializeField] private Transform m_spawnPoint;
    public static Train instance { get; private set; }

    private void OnEnable() 
    {
        instance = this;
    }

    public Vector3 spawnPoint
    {
        get {return m_spawnPoint.position;}
    }
}
