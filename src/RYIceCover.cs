/*
 * Shows an ice cover over a hidden object through a Spine animation. Awake loads the ice skeleton
 * and sets its draw order, and initialize copies the type and count and starts the looping idle
 * animation. iceRemoveAnimation starts an ice-cube effect from the pieces mechanism at this
 * position and plays a one-shot break before looping the "ice" animation.
 */
using UnityEngine;
using Spine.Unity;
using Almevia;

public class RYIceCover : MonoBehaviour
{
    [SerializeField]
    private cellSpinAnimationModel m_iceCoverSpine;

    private HiddenObjectTypes mId;
    private int mCountId;
    private bool mCollected;

    public void Awake()
    {
        var skeletonAsset = RYCellDisplayManager.SharedInstance().getIceSkeletonData();
        m_iceCoverSpine.setSkeletonAsset(skeletonAsset);

        bool isCandyLevel = true;
        // The loop stops at the first hidden-object goal; isCandyLevel stays true unless that
        // goal's subtype is not eCandy, and also stays true when there is no such goal.
        for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
        {
            GoalDetail gdetails = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
            if (gdetails.GOAL_TYPE == GoalType.eHiddenObject)
            {
                HiddenObjectVariations subType = (HiddenObjectVariations)gdetails.SubType;
				if (subType != HiddenObjectVariations.eCandy)
					isCandyLevel = false;
				break;
            }
        }
		m_iceCoverSpine.gameObject.GetComponent<Renderer>().sortingOrder = 4;
    }

    public void initialize(RYHiddenObjectDetail det)
    {
        mId = det.ID;
        mCollected = false;
        mCountId = det.COUNT;

        updateSpine();
    }

    public HiddenObjectTypes ID
    {
        get { return mId; }
    }

    public int COUNT_ID
    {
        get { return mCountId; }
    }

    public bool COLLECTED
    {
        get { return mCollected; }
        // Unlike in RYHiddenObject, collected state here is set from outside.
        set { mCollected = value; }
    }

	public void iceRemoveAnimation()
	{
		string iceAnimation = "ice_disappear";
		RYIceCubeEffect l_cubeEffect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIceCubeEffect();
		l_cubeEffect.transform.position = gameObject.transform.position;
		l_cubeEffect.startAnimation();

		// When the one-shot disappear animation finishes, the callback switches to the looping
		// "ice" animation.
		m_iceCoverSpine.playAnimation(iceAnimation, false, delegate(bool isLoop) {
			m_iceCoverSpine.playAnimation("ice", true);
		});
	}

	private void updateSpine()
	{
		m_iceCoverSpine.gameObject.SetActive(true);
		string iceAnimation = "ice_idle";
		m_iceCoverSpine.playAnimation(iceAnimation, true);
	}
}
