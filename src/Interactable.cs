/*
 * Base class for objects the player can use. Each enabled instance registers in a shared static
 * list, which InteractWithObject scans, and unregisters when disabled. Select swaps in highlight
 * materials and moves the shared InteractionHelper marker above the object. Deselect restores the
 * materials saved on enable and parks the marker far below. While an object is selected and
 * usable, pressing E calls Interact, which subclasses extend.
 */
using System.Collections.Generic;
using UnityEngine;

public class Interactable : MonoBehaviour
{
    [SerializeField] bool m_oneInteract;
    /// <summary>
    /// Height of the marker above this object's origin while it is selected.
    /// </summary>
    [SerializeField] float m_yOffset = 2f;
    /// <summary>
    /// When set, the marker tracks the object every frame while it is selected, instead of staying
    /// where Select placed it.
    /// </summary>
    [SerializeField] bool m_followTarget;

    [Space(10)]
    public List<RendererMaterial> m_selectedMaterials;

    protected bool m_canInteract = true;
    bool m_selected;

    Dictionary<Renderer, Material> m_normalMaterials = new Dictionary<Renderer, Material>();

    /// <summary>
    /// This list is shared by every instance and holds only enabled objects.
    /// </summary>
    public static List<Interactable> allInteractableObjects = new List<Interactable>();

    public bool canInteract { get { return m_canInteract; } }

    public virtual void OnEnable()
    {
        // The Contains check keeps repeated enables from adding duplicates to the list.
        if (!allInteractableObjects.Contains(this)) allInteractableObjects.Add(this);

        SaveNormalMaterials();
    }

    void OnDisable()
    {
        allInteractableObjects.Remove(this);
    }

    void SaveNormalMaterials()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            // Reading .material makes a per-renderer instance. A second OnEnable saves the
            // renderers' current materials over the earlier ones.
            m_normalMaterials[renderers[i]] = renderers[i].material;
        }
    }

    protected virtual void Update()
    {
        // Interact calls Deselect, so UpdateFollowing on the same frame sees m_selected as false
        // and leaves the marker where Deselect put it.
        if (m_canInteract && m_selected)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                Interact();
            }
            UpdateFollowing();
        }
    }

    public virtual void Interact()
    {
        // With m_oneInteract set, the first use disables the object. InteractWithObject then skips
        // it, so it can never be reselected.
        if (m_oneInteract) m_canInteract = false;
        Deselect();
    }

    public void Deselect()
    {
        m_selected = false;
        // Parking the marker 1000 units below the origin takes it out of view without disabling
        // it.
        InteractionHelper.instance.transform.position = new Vector3(0, -1000f, 0);
        SetNormalMaterial();
    }

    public void Select()
    {
        m_selected = true;
        Debug.Log($"selected >>> {name}");
        InteractionHelper.instance.transform.position = transform.position + Vector3.up * m_yOffset;
        SetSelectedMaterial();
    }

    void SetSelectedMaterial()
    {
        // Only renderers listed here change when selected. SetNormalMaterial still restores every
        // child renderer saved on enable.
        foreach (RendererMaterial rm in m_selectedMaterials)
        {
            rm.renderer.material = rm.material;
        }
    }

    void SetNormalMaterial()
    {
        foreach (KeyValuePair<Renderer, Material> pair in m_normalMaterials)
        {
            pair.Key.material = pair.Value;
        }
    }

    void UpdateFollowing()
    {
        if (!m_followTarget) return;
        if (!m_selected) return;

        InteractionHelper.instance.transform.position = transform.position + Vector3.up * m_yOffset;
    }
}
