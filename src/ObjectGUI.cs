/*
 * A popup announcing a received ticket or item. Show turns it on with the ticket text or the item
 * text and the icon that matches the type. It hides after 10 seconds or when E is pressed. A Show
 * call made while it is visible is queued in a single slot and displayed when Hide runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ObjectGUI : MonoBehaviour
{
    [SerializeField] string m_itemText;
    [SerializeField] string m_ticketText;
    [Space(10), SerializeField] TMP_Text m_text;
    [SerializeField] Image m_img;
    [SerializeField] List<ItemIcon> m_items = new List<ItemIcon>();

    const float m_timeTohide = 10;

    ItemType m_nextType = ItemType.NONE;
    float m_currentTimeToHide;

    public static ObjectGUI instance { get; private set; }

    void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        Hide();
    }

    void Update()
    {
        // Checks activeSelf before doing anything, so the timer and the E key count only while the
        // popup is on.
        if (!gameObject.activeSelf) return;

        m_currentTimeToHide += Time.deltaTime;
        if (m_currentTimeToHide >= m_timeTohide)
        {
            m_currentTimeToHide = 0;
            Hide();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            m_currentTimeToHide = 0;
            Hide();
        }
    }

    public void Show(ItemType type)
    {
        if (gameObject.activeSelf)
        {
            // The queue holds just one type, so a second call made while visible replaces the
            // first one waiting.
            m_nextType = type;
            return;
        }

        gameObject.SetActive(true);

        if (type == ItemType.TICKET)
        {
            m_text.text = m_ticketText;
        }
        else
        {
            m_text.text = m_itemText;
        }

        // The icon is the first entry in m_items whose type matches.
        m_img.sprite = m_items.Find((x) => { return x.type == type; }).sprite;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if (m_nextType != ItemType.NONE)
        {
            // Hide turns the object off first, so this Show does not re-queue. The slot is cleared
            // only after Show returns.
            Show(m_nextType);
            m_nextType = ItemType.NONE;
        }
    }

    /// <summary>
    /// The inspector fills this list, which pairs each item type with its sprite.
    /// </summary>
    [System.Serializable]
    class ItemIcon
    {
        public ItemType type;
        public Sprite sprite;
    }
}
