/*
 * Ticket machine dialogue. If the Conductor's Tickets reports that all are collected, it shows
 * that text, announces and opens the station tied to ALL_TICKETS, and disables itself. Otherwise
 * it shows the not-yet text and stays usable.
 */
using UnityEngine;

public class TicketMachineInteraction : TextInteraction
{
    [SerializeField] string m_allTicketCollectedText;
    [SerializeField] string m_notAllTicketCollectedText;

    public override void Interact()
    {
        base.Interact();

        if (Conductor.instance.GetComponent<Tickets>().isAllTicketsCollected)
        {
            m_text = m_allTicketCollectedText;

            ObjectGUI.instance.Show(ItemType.ALL_TICKETS);
            Stations.instance.OpenStationWithItem(ItemType.ALL_TICKETS);
            m_canInteract = false;
        }
        else
        {
            m_text = m_notAllTicketCollectedText;
        }
        // Showing after the branch replaces the random text that base.Interact already displayed.
        ShowDialogue();
    }
}
