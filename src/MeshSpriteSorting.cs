/*
 * Holds a sorting layer, sorting order and target renderer as inspector fields; nothing in this
 * class applies them.
 */
using UnityEngine;
using RalbeDor;
using UnityEngine.Rendering;

[AddComponentMenu("Mesh Sprite Sorting")]
public class MeshSpriteSorting : MonoBehaviour 
{
    [Tooltip("Sprite sorting layer.")]
    [SortingLayer]
    public int sortingLayer;

    [Header("Sort Settings")]
    [Tooltip("Sprite sorting order.")]
    public int sortingOrder = -1000000000;

	public Renderer targetRenderer;
}
