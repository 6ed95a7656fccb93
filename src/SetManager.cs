/*
 * Holds inspector-assigned arrays of kitchen set transforms and colors, with no behaviour.
 */
using UnityEngine;

public class SetManager : MonoBehaviour {
    public Transform[] kitchensets;
    public Color[] colorList;
}
