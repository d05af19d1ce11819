/*
 * Shows the object-linked text on the first interaction and a random personal text after that.
 * m_objectGiven flips only once.
 */
using UnityEngine;

public class GiveObjectInteraction : TextInteraction
{
    [Space(10), SerializeField] GameObject m_object;
    [SerializeField] string m_textLinkedToObject;

    bool m_objectGiven;

    public override void Interact()
    {
        base.Interact();

        m_text = GetText();
        ShowDialogue();

        // Re-enabling here undoes the base class's m_oneInteract lock, so this object always stays
        // usable.
        m_canInteract = true;

        if (!m_objectGiven) GiveObject();
    }

    string GetText()
    {
        if (!m_objectGiven) return m_textLinkedToObject;
        return GetRandomText();
    }

    void GiveObject()
    {
        m_objectGiven = true;
    }
}
