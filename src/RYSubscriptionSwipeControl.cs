/*
 * Turns a horizontal drag of the mouse or a touch into a move between the parent screen's
 * subscription buttons. While CAN_SWIPE is true, Update records the x position at the press and
 * compares it with the position on each frame the button is held. Once the drag passes 200 pixels
 * in either direction, the parent is asked to select the neighbouring button. Checking then stops,
 * so a single press makes one step at most.
 */
using UnityEngine;

public class RYSubscriptionSwipeControl : MonoBehaviour
{
    public RYUIScreenSubscriptionAll m_parentObject;

    private Vector3 currentPressedValue;
    private Vector3 prevPressedValue;
    private bool isChecking;

    private float scrolLimit = 200f;
    private float xDifference;

    private int subCurrentBTNIndex;
    private int subExpectedBtnIndex;

    private bool canSwipe;

    public bool CAN_SWIPE
    {
        get
        {
            return canSwipe;
        }
        set
        {
            canSwipe = value;
        }
    }

    private void Update()
    {
        if (canSwipe)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isChecking = true;
                prevPressedValue = new Vector3(Input.mousePosition.x, 0f, 0f);
            }

            if (isChecking)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    isChecking = false;

                }
                else if (Input.GetMouseButton(0))
                {
                    currentPressedValue = new Vector3(Input.mousePosition.x, 0f, 0f);

                    // A drag of 250 pixels to the right gives +250, which is past the limit, so
                    // the previous button (-1) is chosen; a drag of 250 to the left gives -250 and
                    // picks the next button (+1).
                    xDifference = (currentPressedValue - prevPressedValue).x;

                    if (xDifference > scrolLimit)
                    {
                        ChangeButonState(-1);
                        isChecking = false;
                    }
                    else if (xDifference < -scrolLimit)
                    {
                        ChangeButonState(1);
                        isChecking = false;
                    }
                }
            }
        }
    }

    void ChangeButonState(int value)
    {
        subCurrentBTNIndex = m_parentObject.GetSubscriptionBTNCurrentIndex();

        subExpectedBtnIndex = subCurrentBTNIndex + value;

        // Indices 0 to 2 are the only targets accepted; a swipe past either end does nothing.
        if (subExpectedBtnIndex >= 0 && subExpectedBtnIndex <= 2)
        {
            m_parentObject.OnClickSubscribeButton(subExpectedBtnIndex);
        }
    }
}
