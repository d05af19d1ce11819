/*
 * Adds dialogue to Interactable. Interact shows a random personal text through DialogueGUI. Each
 * frame, the dialogue closes if the Conductor is more than 3 units away or if E is pressed 0.2
 * seconds or more after it opened. Once hidden, these checks stop until the next Interact.
 * Subclasses overwrite m_text and call ShowDialogue again.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextInteraction : Interactable
{
    [SerializeField]
    private List<string> m_personalTexts = new List<string>();

    protected bool m_hided;
    protected string m_text;

    private bool m_dialogueSHown;
    private float m_offset = 0.2f;

    public override void Interact()
    {
        base.Interact();

        m_text = GetRandomText();
        ShowDialogue();
        m_hided = false;
    }

    protected string GetRandomText()
    {
        // An empty list yields "" instead of throwing.
        if (m_personalTexts.Count == 0) return "";
        return m_personalTexts[Random.Range(0, m_personalTexts.Count)];
    }

    protected void ShowDialogue()
    {
        m_dialogueSHown = true;
        DialogueGUI.instance.Show(m_text);
    }

    protected override void Update()
    {
        base.Update();
        UpdateHideDialogue();
    }

    void UpdateHideDialogue()
    {
        if (m_hided) return;
        // m_hided starts false, so this can call Hide once before anything has been shown.
        if (Vector3.Distance(Conductor.instance.transform.position, transform.position) > 3) Hide();

        if (m_dialogueSHown)
        {
            // The delay keeps the E press that opened the dialogue from closing it on the same
            // frame.
            m_offset -= Time.deltaTime;
            if (m_offset <= 0 && Input.GetKeyDown(KeyCode.E))
            {
                Hide();
                m_offset = 0.2f;
            }
        }
    }

    /// <summary>
    /// Hide resets the delay, so every dialogue starts with the full 0.2 seconds.
    /// </summary>
    protected virtual void Hide()
    {
        DialogueGUI.instance.Hide();
        m_hided = true;
        m_dialogueSHown = false;
        m_offset = 0.2f;
    }
}
