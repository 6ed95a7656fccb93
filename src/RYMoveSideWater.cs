/*
 * Animates a water strip in one of two ways, chosen once in Start and repeated at the
 * fixed-timestep interval. One slides the material's texture offset back and forth between
 * MinRange and MaxRange. When m_canScale is set, the other instead pulses the x scale between
 * about 0.98 and 1.1.
 */
using UnityEngine;

public class RYMoveSideWater : MonoBehaviour 
{

    
    public MeshRenderer m_WaterMat;

    public float speed = 0.0005f;
    public float MaxRange;
    public float MinRange;

    public bool m_canScale;

    private Vector2 moveVectorValue;

    Material myMat;

    private float scalX = 1.1f;

    bool isScalingUp;

    // Use this for initialization
    void Start()
    {
        // Reading .material gives this renderer its own material instance, so offset changes do
        // not reach other renderers that share the material.
        myMat = m_WaterMat.material;
        moveVectorValue = new Vector2(MinRange, 0.0f);
        if (m_canScale)
        {
            InvokeRepeating("ScaleOffset", Time.deltaTime, Time.fixedDeltaTime);
        }
        else
        {
            InvokeRepeating("MoveOffset", Time.deltaTime, Time.fixedDeltaTime);
        }

    }

    void MoveOffset()
    {
        // The sign flips once x is past a bound, and the step is still applied in the same call,
        // so x can end up one step beyond a bound before it heads back.
        if (moveVectorValue.x > MaxRange)
        {
            speed = -speed;
        }
        else if (moveVectorValue.x < MinRange)
        {
            speed = -speed;
        }

        moveVectorValue = new Vector2(moveVectorValue.x + speed, moveVectorValue.y);
        myMat.mainTextureOffset = moveVectorValue;
    }

    void ScaleOffset()
    {

        // Shrinks by 0.001 per call until the scale drops below 0.98, then grows until it passes
        // 1.09; starting from 1.1, about 120 calls reach the bottom.
        if (!isScalingUp  && scalX > 0.98f)
        {
            scalX -= 0.001f;
            if (scalX < 0.98f)
            {
                isScalingUp = true;
            }
        }
        else if (isScalingUp && scalX <1.1f)
        {
            scalX += 0.001f;
            if (scalX > 1.09f)
            {
                isScalingUp = false;
            }
        }
        transform.localScale = new Vector3(scalX, 1.0f, 1.0f);
    }
}
