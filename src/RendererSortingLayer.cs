/*
 * At start, applies SortLayer as the renderer's sorting order and forces the Default sorting
 * layer, overwriting any SortingLayerID set beforehand; objects without a Renderer are left
 * unchanged.
 */
using UnityEngine;

public class RendererSortingLayer : MonoBehaviour
{
    public int SortLayer = 0;
    public int SortingLayerID = 0;

    void Start()
    {
        SortingLayerID = SortingLayer.GetLayerValueFromName("Default");
        Renderer renderer = this.gameObject.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sortingOrder = SortLayer;
            renderer.sortingLayerID = SortingLayerID;
        }
    }

}
