/*
 * Runs a pooled reward sprite that flies from the moves counter to a target point and then reports
 * back. updateSprite picks the picture, and moveTo places and shows the object, stores the
 * callback and its value, and tweens it to the target over m_totalFlyTime. When the tween ends,
 * moved calls the callback once with the stored value, then hides the object and marks it free.
 */
using DG.Tweening;
using Almevia;
using UnityEngine;

public class RYLevelCompleteReward : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Cleared after being called, so one moveTo yields at most one callback.
    /// </summary>
    private System.Action<int> m_completeCallback;

    private float m_totalFlyTime = 0.5f;

    [SerializeField]
    public SpriteRenderer m_sprite;
    private bool m_isInUse;
    [SerializeField]
    private TrailRenderer m_trail;

    private int m_completeCallbackValue = -1;
    #endregion

    #region Public methods
    public bool isAvailable()
    {
        return (m_isInUse == true) ? false : true;
    }

    public void updateSprite(IngredientBoosters booster, IngredientsType type)
    {
        // Stars use ingredient goal sprite 6 from the level's set. Every other type uses its
        // booster sprite.
        if(type == IngredientsType.eStar)
        {
            m_sprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, 6, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        }
        else
        {
            m_sprite.sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(booster, type, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        }
    }

    public void moveTo(Vector3 pos, System.Action<int> callback = null, int callbackValue = -1, bool canStop = false)
    {
        // When canStop is false, the trail draws at sorting order 30. Otherwise it draws at 0.
        if(canStop == false)
        {
            if(m_trail != null)
            {
                m_trail.sortingOrder = 30;
            }
        }
        else
        {             
            if (m_trail != null)
            {
                m_trail.sortingOrder = 0;
            }
        }
        // z of -1 places the reward in front of z-0 sprites along the flight.
        pos.z = -1f;
        iTween.Stop(this.gameObject);
        this.gameObject.SetActive(true);
        this.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        m_isInUse = true;
        m_completeCallbackValue = callbackValue;
        m_completeCallback = callback;
        
        // Used when the moves position cannot be read from the game screen.
        Vector3 startPos = new Vector3(1.8f, 4.5f, 0);
        try
        {
            startPos = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.getMovesPosition();
        }
        catch
        {
        }
        this.gameObject.transform.position = startPos;
        transform.DOMove(pos, m_totalFlyTime, false).SetId(gameObject).OnComplete(moved);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// The callback runs while the object is still active and marked in use; only afterwards is it
    /// freed and hidden.
    /// </summary>
    private void moved()
    {
        if(m_completeCallback != null)
        {
            m_completeCallback(m_completeCallbackValue);
            m_completeCallback = null;
        }
        m_isInUse = false;
        this.gameObject.SetActive(false);
    }

    #endregion

}
