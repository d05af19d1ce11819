/*
 * Opens and closes an animated door from a per-frame check for characters within a radius of it.
 * While opening is allowed, the count from CharactersWhoCanOpenDoor decides the state each frame;
 * once it is disallowed, an open door is closed. m_open mirrors the last trigger sent, so each
 * trigger fires only on a change.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField] private float m_radiusToCheckUnits = 1.5f;
    [SerializeField] private Vector3 m_positionOffset = Vector3.zero;
    Animator m_animator;
    protected bool m_open;
    public bool DBG;
    /// <summary>
    /// Subclasses can clear this to force the door shut; Update then closes it once and stays idle.
    /// </summary>
    protected bool m_canBeOpen = true;

    protected virtual void Start()
    {
        m_animator = GetComponent<Animator>();
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, m_radiusToCheckUnits);
    }

    protected virtual void Update()
    {
        if (m_canBeOpen)
        {
            UpdateStateDependsUnitsInRadius();
        }
        else 
        {
            if (m_open)
            {
                CloseDoor();
            }
        }
    }

    private void UpdateStateDependsUnitsInRadius()
    {
        if (HaveUnitsInRadius())
        {
            if (!m_open)
            {
                OpenDoor();
            }
        }
        else
        {
            if (m_open)
            {
                CloseDoor();
            }
        }
    }

    private bool HaveUnitsInRadius()
    {
        return CharactersWhoCanOpenDoor.instance.GetCharacterCountInRadius(this.transform.position, m_radiusToCheckUnits) > 0;
    }

    protected void OpenDoor()
    {
        m_animator.SetTrigger("open");
        m_open = true;
    }

    protected void CloseDoor()
    {
        m_animator.SetTrigger("close");
        m_open = false;
    }
}
