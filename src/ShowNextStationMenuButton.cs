/*
 * Makes a clickable mesh that opens the train status GUI when the conductor is within 4 units.
 * Update refreshes that in-range flag every frame. While the mouse is over the mesh, it shows the
 * select material in range and the normal one otherwise, and a left click in range calls
 * TrainStatusGUI.Show. Leaving the mesh restores the normal material.
 */
using UnityEngine;

public class ShowNextStationMenuButton : MonoBehaviour
{
    [SerializeField] private Material m_selectMaterial;
    private MeshRenderer m_meshRenderer;
    private Material m_normalMaterial;
    private bool m_canBePressed = false;
    enum MaterialType
    {
        NORMAL,
        SELECTED
    }
    private MaterialType m_materialType = MaterialType.NORMAL;

    private void OnEnable()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
        // Saves the starting material to restore later; reading .material gives this renderer its
        // own material instance.
        m_normalMaterial = m_meshRenderer.material;
    }

    private void Update()
    {
        UpdateCanBePrassed();
    }

    private void UpdateCanBePrassed()
    {
        m_canBePressed = DistanceToConductor() < 4f;
    }

    private float DistanceToConductor()
    {
        return Vector3.Distance(transform.position, Conductor.instance.transform.position);
    }

    private void OnMouseOver()
    {
        CheckState();
        if (CanShowGUI())
        {
            ShowNextStationGUI();
        }
    }

    private void OnMouseExit()
    {
        ChangeMaterial(MaterialType.NORMAL);
    }

    private void CheckState()
    {
        if (m_canBePressed)
        {
            ChangeMaterial(MaterialType.SELECTED);
        }
        else
        {
            ChangeMaterial(MaterialType.NORMAL);
        }
    }

    private bool CanShowGUI()
    {
        return m_canBePressed && Input.GetMouseButtonDown(0);
    }

    private void ShowNextStationGUI()
    {
        TrainStatusGUI.instance.Show();
    }

    private void SetConductorCantMove()
    {
        Conductor.instance.gameObject.GetComponent<Movable>().value = false ;
    }

    private void ChangeMaterial(MaterialType type)
    {
        // Returns early when already in the requested state, so hovering every frame does not
        // reassign the material again and again.
        if (m_materialType == type)
        {
            return;
        }
        switch (type)
        {
            case MaterialType.NORMAL:
                m_meshRenderer.material = m_normalMaterial;
                break;
            case MaterialType.SELECTED:
                m_meshRenderer.material = m_selectMaterial;
                break;
        }
        m_materialType = type;
    }
}
