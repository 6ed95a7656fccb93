/*
 * Loops two arrow sprites so they slide downward and fade. Each arrow moves by half the object's y
 * scale over 2 s in local space, while its alpha runs from 0.8 to 0 every second. The top arrow
 * starts one second after the bottom, so the two are staggered.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RYItemArrow : MonoBehaviour
{
    [SerializeField] private SpriteRenderer mBottomArrow;
    [SerializeField] private SpriteRenderer mTopArrow;
    

    private void animateBottomArrow()
    {
		// Drop example: a localScale.y of 2 moves the arrow down 1 unit per loop.
		iTween.MoveBy(mBottomArrow.gameObject, new Hashtable { { "time", 2.0f }, { "easetype", iTween.EaseType.linear }, { "islocal", true }, { "looptype", iTween.LoopType.loop}, { "amount", new Vector3( 0, -1 * transform.localScale.y / 2.0f , 0) } });
		// iTween calls changeAlphaBottom by name on this object each update, so renaming that
		// method breaks the fade.
		iTween.ValueTo(mBottomArrow.gameObject, new Hashtable { { "time", 1.0f }, { "from", 0.8f }, { "to", 0.0f }, { "looptype", iTween.LoopType.loop }, {"onupdate", "changeAlphaBottom"},{"onupdatetarget", gameObject }});
    }

    private IEnumerator animateTopArrow()
    {
        // The one-second delay offsets the top arrow by one full fade cycle.
        yield return new WaitForSeconds(1);
		iTween.MoveBy(mTopArrow.gameObject, new Hashtable { { "time", 2.0f }, { "easetype", iTween.EaseType.linear }, { "islocal", true }, { "looptype", iTween.LoopType.loop }, { "amount", new Vector3(0, -1 * transform.localScale.y / 2.0f, 0) } });
		iTween.ValueTo(mTopArrow.gameObject, new Hashtable { { "time", 1.0f }, { "from", 0.8f }, { "to", 0.0f }, { "looptype", iTween.LoopType.loop }, { "onupdate", "changeAlphaTop" }, { "onupdatetarget", gameObject } });
    }

    public void animateArrow()
    {
        animateBottomArrow();        
        StartCoroutine(animateTopArrow());
    }

    /// <summary>
    /// Receives the tweened alpha and writes it back through a copied color.
    /// </summary>
    void changeAlphaTop(float val)
    {
		var col = mTopArrow.color;
		col.a = val;
		mTopArrow.color = col;
    }

    void changeAlphaBottom(float val)
    {
        var col = mBottomArrow.color;
        col.a = val;
        mBottomArrow.color = col;
    }
}
