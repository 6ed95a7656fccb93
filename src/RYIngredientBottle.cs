/*
 * Sets the bottle's spin model order and puts its count text and that text's first child submesh
 * one sorting order above it.
 */
using UnityEngine;
using TMPro;

public class RYIngredientBottle : MonoBehaviour
{
    public cellSpinAnimationModel spinModel;
    [SerializeField]
    public TextMeshPro m_BlockerCountText;
    public void ChangeOrder(int order)
    {
        spinModel.ChangeOrder(order);
        m_BlockerCountText.sortingOrder = order + 1;
        // Exceptions from finding the child or its submesh are swallowed.
        try
        {
            Transform textChild = m_BlockerCountText.transform.GetChild(0);
            if (textChild != null){
                textChild.GetComponent<TMP_SubMesh>().renderer.sortingOrder = (order + 1);
            }
        }
        catch
        {

        }
    }
}
