/*
 * Runs an NPC's side of a conversation. The base TextInteraction already picks and shows a random
 * text. Interact then marks the NPC's behavior tree as in dialog and aims it at the Conductor. If
 * the NPC can give its exit dialog, it shows the exit text and hands over a ticket. If an item is
 * still held, it shows the item text and hands the item over. Both branches can run in one call,
 * and the item text is shown second.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class BlobInteraction : TextInteraction
{
    [Space(10), SerializeField] ItemType m_item = ItemType.NONE;
    [SerializeField] string m_exitText;
    [SerializeField] string m_textLinkedToObject;

    BehaviorTree behaviorTree;
    NPC m_npc;

    public AudioEvent audioEvent;
    private AudioSource audioSource;

    public override void OnEnable()
    {
        base.OnEnable();
        behaviorTree = GetComponent<BehaviorTree>();
        audioSource = GetComponent<AudioSource>();
    }

    public override void Interact()
    {
        base.Interact();

        // Fetched again on every interaction, so canTalkExitDialog reads this object's current
        // NPC.
        m_npc = GetComponent<NPC>();

        behaviorTree.SetVariableValue("inDialog", true);
        behaviorTree.SetVariableValue("dialogTarget", Conductor.instance.transform);

        if (m_npc.canTalkExitDialog)
        {
            m_text = m_exitText;
            ShowDialogue();
            GiveTicket();
        }
        if (m_item != ItemType.NONE)
        {
            m_text = m_textLinkedToObject;
            ShowDialogue();
            GiveItem();
        }
        audioEvent.Play(audioSource);
    }

    protected override void Hide()
    {
        base.Hide();
        // Only inDialog is reset; dialogTarget keeps the Conductor's transform until the next
        // Interact sets it again.
        behaviorTree.SetVariableValue("inDialog", false);
    }

    void GiveTicket()
    {
        ObjectGUI.instance.Show(ItemType.TICKET);
        // The ticket is credited by this NPC's type, so the Tickets component can tell which NPC
        // each ticket came from.
        Conductor.instance.GetComponent<Tickets>().AddTicketFrom(m_npc.type);
    }

    void GiveItem()
    {
        ObjectGUI.instance.Show(m_item);
        Stations.instance.OpenStationWithItem(m_item);
        // Clearing the item means it is handed over only once; later interactions skip this
        // branch.
        m_item = ItemType.NONE;
    }
}
