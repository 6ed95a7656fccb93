using UnityEngine;
using System.Collections;
using DG.Tweening;
using TMPro;
using Spine.Unity;

/// <summary>
/// Pooled effect: callers check isAvailable before reuse, and the piece hides itself and frees its
/// slot in animationDone.
/// </summary>
public class RY3MovesPiece : MonoBehaviour 
{
	private bool	isInUse;

	[SerializeField]
	private TextMeshPro						m_movesText;
	[SerializeField]
	private MeshRenderer					mRenderer;
	[SerializeField]
	private SpriteRenderer					mMovesSprite;
	public ParticleSystem					m_partSystem;
	[SerializeField]
	private cellSpinAnimationModel			m_cellSpinModel;

	private int mMovesCount;
	public RotateMode mode;
	public Ease ease;

	public bool isAvailable()
	{
		return !isInUse;
	}

	/// <summary>
	/// Not called from this class; it tweens toward the moves counter and falls back to a fixed
	/// point if the game screen cannot be reached.
	/// </summary>
	void onAnimComplete()
	{
		mMovesSprite.color = new Color(1F, 1F, 1F, 1F);

		Vector3 pos;
		Hashtable h = new Hashtable();
		h["time"] = 0.5f;

		// Any exception while looking up the game screen, including a null scene manager, drops
		// through to the fixed point (1.8, 4.5, 0).
		try
		{
			pos = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.getMovesPosition();
			h["position"] = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.getMovesPosition();
		}
		catch 
		{
			pos = new Vector3(1.8F, 4.5F, 0F);
			h["position"] = new Vector3(1.8F, 4.5F, 0F);
		}

		h["oncomplete"] = "animationDone";
		h["oncompletetarget"] = this.gameObject;

		// The Hashtables built here are never handed to any tween; only the DOTween calls below
		// act.
		this.transform.DOMove(pos, 0.5F).OnComplete(animationDone).SetEase(Ease.Linear);

		Hashtable h2 = new Hashtable();
		h2["time"] = 0.5F;
		h2["scale"] = new Vector3(0.5F, 0.5F, 5F);
		h2["islocal"] = true;

		this.transform.DOScale(new Vector3(0.5F, 0.5F, 5F), 0.5F);
	}

	/// <summary>
	/// The last step of both flight paths: it plays the sound, credits the moves and returns the
	/// piece to the pool, in that order.
	/// </summary>
	void animationDone ()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
		RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.AnimateBoosterMovesAdd();
		// Sends the remainingMoves value stored by StartAnimation, not the "+N" shown in the
		// label.
		GameEventManager.Instance.onUpdateRemainingMoves(mMovesCount);

		this.gameObject.SetActive(false);
		isInUse = false;
	}

	/// <summary>
	/// movesCount only sets the label and the animation name; remainingMoves is what is reported to
	/// the event manager once the flight ends.
	/// </summary>
	public void StartAnimation(Vector3 srcPos, Vector3 destPos, int movesCount, int remainingMoves, int boosterIndex, Almevia.IngredientsType type)
	{
		mMovesCount = remainingMoves;
		isInUse = true;
		m_movesText.text = "+" + movesCount.ToString();
		mRenderer.sortingOrder = 22;
		this.gameObject.transform.position = srcPos;
		this.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		this.gameObject.SetActive(true);

		Vector3 pos = srcPos;

#if UNCALLED_OTHER_GAME_CODE
		BoosterData data = ConfigManager.SharedInstance().GetBoosterDataWithIndex(boosterIndex);
#endif
		SkeletonDataAsset skeletonAsset = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData(boosterIndex, type);
		m_cellSpinModel.setSkeletonAsset(skeletonAsset);

		string animationName = GetAnimationName(movesCount,type);
		m_cellSpinModel.playAnimationNoRandom(animationName, true, null, 1.0f, true);
		itemCollectionAnimation();
	}

	/// <summary>
	/// Builds a name such as "red_m3" for fruits with strength 3; unlisted types fall back to the
	/// brown set.
	/// </summary>
	private string GetAnimationName(int strength, Almevia.IngredientsType type)
	{
		string animation = string.Empty;

		switch (type)
		{
		case Almevia.IngredientsType.eVeggies:
			animation = "green_m{0}";
			break;
		case Almevia.IngredientsType.eFruits:
			animation = "red_m{0}";
			break;
		case Almevia.IngredientsType.eMilkProducts:
			animation = "yellow_m{0}";
			break;
		case Almevia.IngredientsType.eMeat:
			animation = "pink_m{0}";
			break;
		case Almevia.IngredientsType.eSpices:
			animation = "brown_m{0}";
			break;
		default:
			animation = "brown_m{0}";
			break;		
		}
		animation = string.Format(animation, strength);
		return animation;
	}

	void itemCollectionAnimation()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
		moveItemNew();
	}

	void moveItemNew()
	{
		// A two-point CatmullRom path moves from the current spot to (0, -1.5, 0) over 0.6 s.
		transform.DOPath(new Vector3[] { this.gameObject.transform.position, new Vector3(0, -1.5f, 0) }, 0.6f, PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(moveCompletedNew);
		// The start scale is 0.2, so after 0.6 s this reaches about 0.7.
		transform.DOScale (this.gameObject.transform.localScale * 3.5f, 0.6f).SetEase (Ease.Linear);
		// FastBeyond360 keeps all four full turns instead of reducing 1440 degrees to zero.
		transform.DORotate (new Vector3 (360 * 4, 0, 0), 0.6f, RotateMode.FastBeyond360);
	}

	void moveCompletedNew()
	{
		m_partSystem.Play ();
		transform.DOScale(this.gameObject.transform.localScale * 1.2f, 0.6f).SetEase(Ease.Linear);
		StartCoroutine(moveToGoalPanel());
	}

	/// <summary>
	/// The 0.8 s wait lets the particle burst and the 1.2x pulse play before the piece heads to the
	/// moves counter.
	/// </summary>
	IEnumerator moveToGoalPanel()
	{
		yield return new WaitForSeconds(0.8F);
		m_partSystem.Stop(true);
		transform.DOMove(RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.getMovesPosition(), 0.6F).OnComplete(animationDone).SetEase(Ease.Linear);
		transform.DOScale(new Vector3(0.27F, 0.27F, 0), 0.4F).SetEase(Ease.Linear);
	}
}
