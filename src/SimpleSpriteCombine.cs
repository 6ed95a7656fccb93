/*
 * An empty component that only adds a "Simple Sprite Combine" add-component menu entry.
 */
using UnityEngine;

[AddComponentMenu("Simple Sprite Combine")]
public class SimpleSpriteCombine : MonoBehaviour 
{
}
