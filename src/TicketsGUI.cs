/*
 * Shows the Conductor's ticket count as count/max (for example 3/5), refreshed on enable and
 * whenever UpdateTickets is called.
 */
using UnityEngine;
using TMPro;

public class TicketsGUI : MonoBehaviour
{
    [SerializeField] TMP_Text m_text;
    public static TicketsGUI instance { get; private set; }

    void OnEnable()
    {
        instance = this;
        // Reads Conductor.instance right away, so the Conductor must already be set when this
        // enables.
        UpdateTickets();
    }

    public void UpdateTickets()
    {
        Tickets ticketsCounter = Conductor.instance.GetComponent<Tickets>();
        m_text.text = ticketsCounter.ticketsCount.ToString() + "/" + ticketsCounter.maxTickets.ToString();
    }
}
