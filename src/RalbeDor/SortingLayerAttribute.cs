/*
 * An empty PropertyAttribute marker for serialized fields, as used on
 * MeshSpriteSorting.sortingLayer.
 */
namespace RalbeDor
{
    public class SortingLayerAttribute : UnityEngine.PropertyAttribute
    {

    }
}
