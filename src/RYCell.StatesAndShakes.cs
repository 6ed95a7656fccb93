/*
 * Drives the visual behaviour of one grid cell: sorting order, state animations, shakes and tilts,
 * flights to and from the magic bowl, path movement through portals, and the coroutines that clear
 * a cell after a blocker or ingredient is removed. Most methods start DOTween tweens or Spine
 * animations on the cell transform or on its two Spine models (cell and blocker) and chain the
 * next step from completion callbacks. Looping shakes and tilts run until another method kills
 * that transform's tweens. The coroutines share the isAnimationCompleted flag and finish by
 * resetting the sorting order and refreshing the display through updateCellDisplay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using TMPro;
using UnityEngine;

public partial class RYCell : MonoBehaviour, IRYCell
{
	/// <summary>
	/// Runs the seed bag as a chain of completion callbacks: open, open idle (sound plus one seed
	/// flight per target cell), close (hide the seeds), then idle and a display refresh. The
	/// coroutine itself only waits 1.1 real seconds and does not wait for this chain.
	/// </summary>
	IEnumerator throwSeeds(List<RYCell> cells)
	{
		Transform seedsTransform = transform.Find("seedsContainer");
		seedsTransform.gameObject.SetActive(true);
		m_blockerSpinModel.playAnimationNoRandom("seed_bag_open", false, delegate (bool didStopOfItsOwn)
		{
			m_blockerSpinModel.playAnimationNoRandom("seed_bag_open_idle", false, delegate (bool idleStopped)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_seed_bag_open, false, 0f, 1f, 1f);
				// GetComponentsInChildren also returns seedsContainer's own transform at index 0,
				// so the seed images start at index 1.
				Transform[] seeds = seedsTransform.GetComponentsInChildren<Transform>(true);

				for (int i = 0; i < cells.Count; ++i)
				{
					// Only as many cells get a seed as there are seed images; with 3 images and 5
					// cells, cells 0 to 2 get seeds and the loop stops at cell 3.
					Transform img = i + 1 < seeds.Length ? seeds[i + 1] : null;

					if (img != null)
					{
						StartCoroutine(seedMove(img, cells[i]));
					}
					else
					{
						break;
					}
				}
				m_blockerSpinModel.playAnimationNoRandom("seed_bag_close", false, delegate (bool didStopOfItsOwn2)
				{
					seedsTransform.gameObject.SetActive(false);
					m_blockerSpinModel.playAnimationNoRandom("idle", true, delegate (bool b)
					{
						updateCellDisplay(true);
					});
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_seed_bag_close, false, 0f, 1f, 1f);

				}, 1.2f, true);
			}, 1.2f, true);
		}, 1.2f, false);

		yield return new WaitForSecondsRealtime(1.1f);

	}

	public void changeSortingOrder(int order)
	{
		m_cellRender.sortingOrder = order;

		// Colour eaters draw their blocker one step below the cell and the counter text at the
		// cell's order; every other blocker sits above the cell. For example, order 13 gives
		// blocker 14 and text 15 here.
		if (m_cellBlockerType == Almevia.IngredientBlockers.eColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
		{
			m_blockerRender.sortingOrder = order - 1;
			m_CounterBlockerCountText.sortingOrder = order;
			// The counter text's first child is expected to carry a TMP_SubMesh whose renderer
			// must match the text order. The empty catch ignores any failure of that lookup, so
			// only the main text order changes then.
			try
			{

				Transform child = m_CounterBlockerCountText.transform.GetChild(0);
				if (child != null)
				{
					if (m_CounterBlockerCountText.transform.GetChild(0) != null)
					{
						child.GetComponent<TMP_SubMesh>().renderer.sortingOrder = order;
					}
				}
			}
			catch
			{
			}
		}
		else
		{
			m_blockerRender.sortingOrder = order + 1;
			m_CounterBlockerCountText.sortingOrder = order + 2;
			try
			{
				Transform child = m_CounterBlockerCountText.transform.GetChild(0);
				if (child != null)
				{
					if (m_CounterBlockerCountText.transform.GetChild(0) != null)
					{
						child.GetComponent<TMP_SubMesh>().renderer.sortingOrder = order + 2;
					}
				}
			}
			catch
			{
			}
		}
	}

	public void enteredPressedState()
	{
		changeSortingOrder(13);
		string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.ePressed);
		string pressedLoop = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.ePressedLoop);
		// The pressed loop gets a glow only when the cell holds a booster.
		bool addGlow = CELL_BOOSTER != 0;
		m_cellSpinModel.playAnimation(pressedLoop, true, null, 1, addGlow);

		// A glaze cell whose blocker still has strength also plays the pressed animation on the
		// blocker model.
		if (CELL_TYPE == Almevia.CellTypes.eGlaze && m_blocker_strength > 0)
		{
			string honeyAnimName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.ePressed);
			m_blockerSpinModel.playAnimation(honeyAnimName, true, null);
		}
	}

	public void animateAlpha(float from, float to, float inTime)
	{

		// Tweens the Spine colour's alpha from 'from' to 'to' over inTime seconds, calling
		// changeAlpha each step; the RGB channels are kept.
		DG.Tweening.DOTween.To(changeAlpha, from, to, inTime);
	}

	private void changeAlpha(float alpha)
	{

		Color c = m_cellSpinModel.SPINE_COLOR;
		c.a = alpha;
		m_cellSpinModel.ChangeColor(c);
	}


	public void enteredNormalState()
	{

		var tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
		// The sorting order is reset only while a tutorial is running and its ID is not 388.
		if (tutorial != null && tutorial.TUTORIAL_ID != 388)
			changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);

		string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.eIdle);
		string currentRunner = currentRunningAnimation();

		// Idle is started only when it is not already playing, so an idle in progress is not
		// restarted.
		if (currentRunner != animationName)
			playCellAnimation(Almevia.CellAnimations.eIdle, true);

	}

	string currentRunningAnimation()
	{

		// A cell with a blocker reports the blocker model's animation, since that is the model
		// showing the cell's state.
		if (CELL_BLOCKER == Almevia.IngredientBlockers.eNone)
			return m_cellSpinModel.getCurrentAnimationName();
		else
			return m_blockerSpinModel.getCurrentAnimationName();
	}

	public void enteredDisabledState()
	{
		playCellAnimation(Almevia.CellAnimations.eInActive, true, 1, delegate (bool didStop)
		 {

		 });
	}

	public void enableConnector(Almevia.Positions p)
	{

	}

	public void disableConnector(Almevia.Positions p)
	{

	}

	public void disableAllConnectors()
	{

	}

	/// <summary>
	/// Kills every tween on the cell transform, which stops the endless shakeLeft/shakeRight loop,
	/// then clears its rotation and restores the base sorting order.
	/// </summary>
	public void stopAnimations()
	{
		changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
		transform.DOKill(false);
		float duration = 1.0f;

		Vector3 temp = this.gameObject.transform.localScale;


		temp.x /= duration;
		temp.y /= duration;
		temp.z /= duration;
		this.gameObject.transform.localScale = temp;
		this.gameObject.transform.localRotation = Quaternion.identity;



	}

	/// <summary>
	/// shakeLeft and shakeRight call each other on completion, rotating by 30 degrees relative each
	/// 0.05 s, so the shake never ends on its own; stopAnimations ends it.
	/// </summary>
	void shakeLeft()
	{
		transform.DORotate(new Vector3(0, 0, -30), 0.05f, RotateMode.LocalAxisAdd).OnComplete(delegate
		{
			shakeRight();
		});

	}

	void shakeRight()
	{
		transform.DORotate(new Vector3(0, 0, 30), 0.05f, RotateMode.LocalAxisAdd).OnComplete(delegate
		{
			shakeLeft();
		});

	}

	public void blockerSelectionThroughBooster()
	{
		tiltBlockerRight(10);
	}

	public void resetBlockerSelectionAnimation()
	{
		m_blockerSpinModel.transform.DOKill(false);
		m_blockerSpinModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}

	/// <summary>
	/// Starting with +10 and then alternating -20 and +20 swings the blocker between +10 and -10
	/// degrees around its rest angle. resetBlockerSelectionAnimation kills the loop and zeroes the
	/// rotation.
	/// </summary>
	void tiltBlockerRight(float val)
	{
		m_blockerSpinModel.transform.DORotate(new Vector3(0, 0, val), 0.1f, RotateMode.LocalAxisAdd).OnComplete(delegate
		{
			tiltBlockerLeft(-20);
		});
	}

	void tiltBlockerLeft(float val)
	{
		m_blockerSpinModel.transform.DORotate(new Vector3(0, 0, val), 0.1f, RotateMode.LocalAxisAdd).OnComplete(delegate
		{
			tiltBlockerRight(20);
		});
	}

	public void shakeIngredient()
	{

		// Raises the cell to order 24 so the shaking ingredient draws above its neighbours.
		changeSortingOrder(24);
		Vector3 temp = this.gameObject.transform.localScale;
		float duration = 1.0f;

		temp.x *= duration;
		temp.y *= duration;
		temp.z *= duration;
		this.gameObject.transform.localScale = temp;
		shakeRight();
	}

	void blastMove()
	{
		// Skipped once the level complete screen has been shown.
		if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;

			if (gridManager != null)
			{
				gridManager.ingredientMoveEffect(this);
			}
		}
	}

	public void moveCellEffect(Vector3 scaleExplode, float awayTime, float returnTime, Vector3 pos, float delay)
	{
		// moveCellEffectStarted blocks a second effect until the return move of the current one
		// completes.
		if (!moveCellEffectStarted)
		{
			moveCellEffectStarted = true;
			// Shake strength is the larger absolute offset component; pos (0.3, -0.8) gives a z
			// shake of 0.8 degrees.
			float maxVal = (Mathf.Abs(pos.x) > Mathf.Abs(pos.y)) ? Mathf.Abs(pos.x) : Mathf.Abs(pos.y);
			// From() makes the model start at scaleExplode and scale back to its current size over
			// the whole away and return time.
			m_cellSpinModel.transform.DOScale(scaleExplode, awayTime + returnTime).From();
			m_cellSpinModel.transform.DOShakeRotation(awayTime, new Vector3(0f, 0f, maxVal), 10, 0.0f, true);
			// The offset is relative to the current position; afterwards the model returns to
			// local zero, its rest place inside the cell.
			m_cellSpinModel.transform.DOMove(pos, awayTime).SetDelay(delay).SetRelative().SetEase(Ease.InOutBounce).OnComplete(delegate
			{
				m_cellSpinModel.transform.DOLocalMove(Vector3.zero, returnTime).OnComplete(delegate
				{
					moveCellEffectStarted = false;
				});
			});
		}

	}

	public void shakeBlocker()
	{
		// Loops forever (-1); resetBlockerSelectionAnimation kills it through the same blocker
		// transform.
		m_blockerSpinModel.transform.DOShakeRotation(1, new Vector3(0, 0, 90), 0, 0, false).SetLoops(-1);
	}

	public int SORTING_ORDER { get { return m_cellRender.sortingOrder; } }

	public void converterEffect()
	{
		m_cellSpinModel.gameObject.transform.DOPunchScale(new Vector3(0.4f, 0.4f, 1.0f), 0.5f, 4, 0).OnComplete(delegate
		{
			m_cellSpinModel.gameObject.transform.localScale = Vector3.one;
		});
	}

	/// <summary>
	/// Reads the source saved by SaveItemMovementDetailsToMagicBowl, so that call must come first.
	/// With the source at (2, 0) and the grid at (0, 0), the arc goes through (2.5, 4) and ends at
	/// (0, 1) while the visual child shrinks to zero.
	/// </summary>
	public void MoveItemToMagicBowl()
	{
		// Order 17 keeps the flying item above the board.
		m_cellRender.sortingOrder = 17;

		Vector3 magicWandPos = RYGameSceneManager.SharedInstance().mGridManager.transform.position;
		Vector3 midVector = (m_MagicWandItemSourcePos);
		midVector.y = magicWandPos.y + 4;
		midVector.x = m_MagicWandItemSourcePos.x + ((m_MagicWandItemSourcePos.x - magicWandPos.x) / 4);
		Vector3 downVector = magicWandPos;
		downVector.y = magicWandPos.y + 1;
		Vector3[] path =
				{
					m_MagicWandItemSourcePos,
					midVector,
					downVector
				};

		transform.DOPath(path, 1.0f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InCirc);
		transform.GetChild(0).DOScale(Vector3.zero, 1f).SetEase(Ease.InExpo);
	}

	public void SaveItemMovementDetailsToMagicBowl(Vector3 inSourcePos, Vector3 inDestinationPos)
	{
		m_MagicWandItemSourcePos = inSourcePos;
		m_MagicWandItemDestination = inDestinationPos;
	}

	/// <summary>
	/// Mirrors MoveItemToMagicBowl in reverse: from just above the grid, over an arc, to the saved
	/// destination, growing back to full scale. The normal order 12 is restored only when the path
	/// completes.
	/// </summary>
	public void MoveItemFromMagicBowl()
	{
		Vector3 magicWandPos = RYGameSceneManager.SharedInstance().mGridManager.transform.position;

		Vector3 midVector = (m_MagicWandItemDestination);
		midVector.y = magicWandPos.y + 4;
		midVector.x = m_MagicWandItemDestination.x + ((m_MagicWandItemDestination.x - magicWandPos.x) / 4);
		Vector3 downVector = magicWandPos;
		downVector.y = magicWandPos.y + 1;
		Vector3[] path =
				{
					downVector,
					midVector,
					m_MagicWandItemDestination
				};

		transform.DOPath(path, 1.0f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.OutCirc).OnComplete(() =>
			{
				m_cellRender.sortingOrder = 12;
			});
		transform.GetChild(0).DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);
	}

	public void AnimateLargeBlockerForPicker()
	{
		m_LargeBlocker.PickerUsageOnLargeBlocker(transform.localPosition);
	}

	/// <summary>
	/// The callback receives true when the lever animation finishes; the coroutine itself ends
	/// after one frame.
	/// </summary>
	public IEnumerator ThrowHoney(Action<bool> callback)
	{
		m_blockerSpinModel.playAnimation("TRAP_LEVER_OUT", false, delegate (bool b)
		{
			if (callback != null)
				callback(true);
		});
		Debug.Log("Here");
		yield return null;
	}

	public void SetBlockerScale(bool toZero)
	{
		if (toZero)
		{
			m_blockerSpinModel.transform.localScale = Vector3.zero;
		}
		else
		{
			m_blockerSpinModel.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// path and portalCells are matched by index and must be non-empty, since each segment is read
	/// at index 0 when it has one point.
	/// </summary>
	IEnumerator moveToCell(List<Vector3> path, List<Almevia.CellPortalType> portalCells)
	{
		List<List<Vector3>> pathSegments = new List<List<Vector3>>();
		int lastIndex = -1;
		int currentIndex = 0;

		// split the path into segments that end at a portal entry or exit
		do
		{
			List<Vector3> segment = new List<Vector3>();
			// Each segment runs from the point after the previous cut up to and including the next
			// portal entry or exit. For kinds [None, None, Entry, Exit, None] the segments are
			// points 0 to 2, then 3, then 4.
			for (int i = lastIndex + 1; i < path.Count; i++)
			{
				currentIndex = i;
				if (portalCells[i] == Almevia.CellPortalType.eNone)
				{
					segment.Add(path[i]);
				}
				else if (portalCells[i] == Almevia.CellPortalType.eEntry || portalCells[i] == Almevia.CellPortalType.eExit)
				{
					segment.Add(path[i]);
					break;
				}
			}
			lastIndex = currentIndex;
			pathSegments.Add(segment);
		} while (lastIndex < path.Count - 1);

		for (int s = 0; s < pathSegments.Count; s++)
		{
			// Each segment moves at 0.05 s per point and the loop waits the same time, so segments
			// play one after another with no overlap.
			transform.DOKill(false);
			List<Vector3> segment = pathSegments[s];

			if (segment.Count > 1)
				transform.DOPath(segment.ToArray(), segment.Count * 0.05f, PathType.Linear, PathMode.Full3D);
			else
				transform.DOMove(segment[0], 0.05f);

			yield return new WaitForSeconds(segment.Count * 0.05f);
		}

		m_cellSpinModel.transform.localScale = Vector3.one;
		cellMoveComplete();
	}

	public void ChageHoneyAnimation()
	{
		string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.eIdle);

		m_blockerSpinModel.playAnimationNoRandom(animationName, true, delegate (bool b) 
		{ 
			updateCellDisplay(true); 
		},1,true);
		// Updating the skeleton with zero time applies the new animation in this frame rather than
		// the next.
		m_blockerSpinModel.GetComponent<SkeletonAnimation>().Update(0);
	}

	public void PlayHoneyAnimation()
	{
		m_blockerSpinModel.playAnimationNoRandom("grow", false, delegate (bool b)
		{ 
			playCellAnimation(Almevia.CellAnimations.eIdle, true);
		});
	}

	public IEnumerator idleAnimation()
	{
		List<string> animation = new List<string>();
		animation.Add("item_idle_1");
		animation.Add("item_idle_2");
		animation.Add("item_pointing");

		// Removing the animation already playing makes the pick always a different idle.
		animation.Remove(currentRunningAnimation());

		string str = animation[UnityEngine.Random.Range(0, animation.Count)];
		// The integer overload of Random.Range excludes the maximum, so the wait is 1, 2 or 3
		// seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(1, 4));
		m_cellSpinModel.AddAnimation(str);
	}

	IEnumerator playColorEaterIdleSound()
	{
		if (m_cellBlockerType == Almevia.IngredientBlockers.eColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
		{
			yield return null;

			// Checked again after one frame, so no sound plays if the blocker changed meanwhile.
			if (m_cellBlockerType == Almevia.IngredientBlockers.eColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_idle, false, 0f, 1f, 1f);
			}
		}
	}

	IEnumerator animateBlocker(bool setNone)
	{
		int count = 0;
		isAnimationCompleted = false;

		// Colour eaters get an extra 0.2 s before the cell is cleared; the loop runs once.
		if (m_cellBlockerType == Almevia.IngredientBlockers.eColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
		{
			while (count < 1)
			{
				yield return new WaitForSeconds(0.2f);
				count++;
			}
		}

		if (setNone)
		{
			RYGridManager manager = RYGameSceneManager.SharedInstance().mGridManager;

			// Spreads the table cloth to this cell when it already has one or when the grid
			// manager allows spreading.
			bool tableClothFound = manager.HasTableCloth(x_CoOrdinate, y_CoOrdinate, null, null);

			if (tableClothFound)
			{
				manager.CAN_SPRED_TABLECLOTH = true;
			}
			if (manager.CAN_SPRED_TABLECLOTH)
			{
				manager.SetTableCloth(x_CoOrdinate, y_CoOrdinate);
			}

			changeCellTypeTo(Almevia.IngredientsType.eNone, Almevia.IngredientBlockers.eNone, 0, m_booster);
		}

		// isAnimationCompleted is set before the final 0.2 s wait and the display refresh.
		isAnimationCompleted = true;
		changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
		yield return new WaitForSeconds(0.2f);

		updateCellDisplay(true);
	}

	void crl()
	{
		m_CounterBlockerCountText.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
	}

	IEnumerator animateIngredient()
	{
		int count = 0;

		isAnimationCompleted = false;

		if (m_cellBlockerType != Almevia.IngredientBlockers.eNone)
		{
			while (count < 1)
			{
				yield return new WaitForSeconds(0.2f);
				count++;
			}
		}

		// When the cell index is a plain ingredient, the blocker is removed but the ingredient
		// stays.
		if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(m_cellIndex))
		{
			changeCellTypeTo(m_cellIndex, Almevia.IngredientBlockers.eNone, 0, m_booster);
			isAnimationCompleted = true;

			//Reset Render ORder
			changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
			yield return new WaitForSeconds(0.2f);

			updateCellDisplay(true);
		}
		else
		{
			// A booster cell waits 0.5 s instead of 0.2 s unless the level complete screen is
			// showing.
			bool b1 = m_booster != null && m_booster.m_boosterIndex != 0;

			bool broomCond = Almevia.IngredientsType.eBroomStick == m_cellIndex;

			changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);

			if (b1 && !RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
				yield return new WaitForSeconds(0.5f);
			else
				yield return new WaitForSeconds(0.2f);

			if (broomCond)
			{
				// A broomstick cell is not cleared here; it keeps yielding until
				// broomstickCellAnimationCompleted() returns true.
				while (!broomstickCellAnimationCompleted())
					yield return new WaitUntil(delegate
					{
						return !broomstickCellAnimationCompleted();
					});
			}
			else
			{
				changeCellTypeTo(Almevia.IngredientsType.eNone, Almevia.IngredientBlockers.eNone, 0, m_booster);
				updateCellDisplay(true);
				isAnimationCompleted = true;
			}
		}
		// Reset at the end of every branch once the cell has been handled.
		mAffectedByColorBomb = false;
	}
}
