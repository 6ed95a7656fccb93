using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pooled effect for one collected cupcake counter blocker: the piece lifts off its tile, flies to
/// its goal slot and updates the goals panel. isAvailable is false from startAnimation until the
/// flight ends; the piece is then hidden by a zero scale, not deactivated.
/// </summary>
public class RYCupCakeCollection : MonoBehaviour
{
	public ParticleSystem m_partSystem;
	public cellSpinAnimationModel m_cellSpinModel;

	private IngredientBlockers m_blockerId;
	private bool m_isInUse;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation(Vector3 pos, IngredientBlockers blocker, IngredientsType ingType, RYCell cell)
	{
		m_isInUse = true;
		m_blockerId = blocker;
		gameObject.SetActive(true);
		transform.DOKill();
		transform.position = pos;

		m_cellSpinModel.setSkeletonAsset(RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(blocker));
		m_cellSpinModel.ChangeOrder(40);
		m_cellSpinModel.playAnimationNoRandom("idle", true);
		m_partSystem.Play();
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);

		// Lifts 0.25 in 0.2 s, then flies to the goal slot, shrinking to 0.27.
		Vector3 lift = pos;
		lift.y += 0.25f;
		transform.DOMove(lift, 0.2f).SetEase(Ease.Linear).OnComplete(pulledOut);
	}

	private void pulledOut()
	{
		m_partSystem.Stop();
		transform.DOMove(destinationPosition(), 0.6f).SetEase(Ease.InCirc).OnComplete(moveCompleted);
		transform.DOScale(new Vector3(0.27f, 0.27f, 0f), 0.6f).SetEase(Ease.Linear);
	}

	private void moveCompleted()
	{
		transform.localScale = Vector3.zero;
		m_isInUse = false;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
		updateGoalsPanel();
	}

	protected virtual void updateGoalsPanel()
	{
		RYGamePlayer.SharedInstance().updateCounterBlockerGoalsPanel();
	}

	/// <summary>
	/// The slot after the recipe goal (when there is one) and every other goal listed before this
	/// blocker's goal; the fixed fallback point when there is no game screen.
	/// </summary>
	private Vector3 destinationPosition()
	{
		Vector3 dest = new Vector3(-2.5f, 5f, 0f);
		List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		int seq = 0;
		for (int i = 0; i < goalDetails.Count; i++)
		{
			if (goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
			{
				seq += 1;
				break;
			}
		}
		for (int i = 0; i < goalDetails.Count; i++)
		{
			if (goalDetails[i].GOAL_TYPE == GoalType.eBlockers && goalDetails[i].SubType == (int)m_blockerId)
			{
				break;
			}
			if (goalDetails[i].GOAL_TYPE != GoalType.eRecipe)
			{
				seq += 1;
			}
		}
		RYGamePlayScreen gameScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene) as RYGamePlayScreen;
		if (gameScreen != null)
		{
			dest = gameScreen.getGoalPosition(seq);
		}
		return dest;
	}
}
