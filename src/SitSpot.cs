/*
 * A seat that records which passenger occupies it and frees itself 180 seconds after being
 * occupied unless it is freed earlier.
 */
using UnityEngine;

public class SitSpot : MonoBehaviour
{
    const float AUTO_FREE_TIME = 180f;

    public bool free { get { return occupiedBy == null; } }

    public void Occupy(GameObject passenger)
    {
        occupiedBy = passenger;
        m_autoFreeTimer = AUTO_FREE_TIME;
    }

    public void Free()
    {
        occupiedBy = null;
    }

    public float m_autoFreeTimer = 0;

    private void Update()
    {
        if (m_autoFreeTimer > 0)
        {
            m_autoFreeTimer -= Time.deltaTime;
            // Only the crossing below zero clears the seat; Free() leaves the timer running, so it
            // later runs out with no effect.
            if (m_autoFreeTimer < 0)
            {
                occupiedBy = null;
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 0.5f);
    }

    GameObject occupiedBy;
}
