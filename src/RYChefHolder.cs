/*
 * Links a chef animation to the base sprite it reads from its parent.
 */
using UnityEngine;

public class RYChefHolder : MonoBehaviour {

    public RYChefAnimation mChefModel;
    public SpriteRenderer mChefBase;
}
