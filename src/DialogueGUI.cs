using TMPro;
using UnityEngine;

/// <summary>
/// Dialogue panel that displays the given text on Show and hides itself at start, clearing the
/// text. The last instance enabled is published as the static instance.
/// </summary>
public class DialogueGUI : MonoBehaviour
{
    public static DialogueGUI instance { get; private set; }

    [SerializeField] private TMP_Text m_text;

    private void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        Hide();
    }

    public void Show(string text)
    {
        gameObject.SetActive(true);
        m_text.text = text;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        m_text.text = "";
    }
}
