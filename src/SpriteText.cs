/*
 * Draws text just in front of its parent sprite by copying the parent renderer's sorting layer and
 * taking the next sorting order up. The parent must have a Renderer.
 */
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public TextMesh textMesh;

    void Start()
    {
        // Fix the UI text to our sprite
        Transform parent = transform.parent;

        Renderer parentRenderer = parent.GetComponent<Renderer>();
        Renderer myRenderer = GetComponent<Renderer>();
        myRenderer.sortingLayerID = parentRenderer.sortingLayerID;
        myRenderer.sortingOrder = parentRenderer.sortingOrder + 1;
    }

    public void SetText(string text)
    {
        textMesh.text = text;
    }
}
