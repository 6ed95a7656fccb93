using UnityEngine;

/// <summary>
/// The guide lines that the ray booster effect holds; the effect's own particles and trails do the
/// drawing, so the lines carry no behaviour of their own.
/// </summary>
public class RYBoosterLines : MonoBehaviour
{
}
