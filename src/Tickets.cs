/*
 * Counts tickets as distinct NPC types that gave one, so repeat givers add nothing, and the GUI
 * refreshes on each call. All tickets count as collected only when the distinct count equals
 * m_maxCount (default 20) or the debug flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tickets : MonoBehaviour
{
    [SerializeField] private int m_maxCount = 20;
    private List<NPCType> m_currentBlobWhoGiveTicket = new List<NPCType>();
    private bool m_dbgAllTickets = false;

    public void AddTicketFrom(NPCType type)
    {
        if (!m_currentBlobWhoGiveTicket.Contains(type))
        {
            m_currentBlobWhoGiveTicket.Add(type);
        }

        TicketsGUI.instance.UpdateTickets();
    }

    public int ticketsCount 
    {
        get { return m_currentBlobWhoGiveTicket.Count; }
    }

    public int maxTickets
    {
        get { return m_maxCount; }
    }

    public bool isAllTicketsCollected
    {
        get { return ticketsCount == m_maxCount || m_dbgAllTickets; }
    }

    private void Update() 
    {
    }
}
