using UnityEngine;

/// <summary>
/// A renderer and the material it shows while its interactable is selected.
/// </summary>
[System.Serializable]
public class RendererMaterial
{
    public Renderer renderer;
    public Material material;
}
