/*
 * Runs a floating text popup. StartAnimation or StartTextAnimation sets the text, outline color
 * and position, activates the object, and starts a DOTween move plus a fade of the text alpha.
 * When the move finishes, onAnimComplete deactivates the object and clears isInUse, so isAvailable
 * reports it free again. A caller can poll isAvailable to pick an idle instance before starting
 * another popup.
 */
using UnityEngine;

using TMPro;
using DG.Tweening;

using Almevia;
using UnityEngine.UI;



public class RYScoreAnimation : MonoBehaviour
{
	/// <summary>
	/// Set true by both start methods and cleared only in animationDone, which runs when the move
	/// tween completes.
	/// </summary>
	private bool isInUse = false;
	[SerializeField] private TextMeshPro mComboText;
	[SerializeField] private MeshRenderer mRenderer;
	[SerializeField] private TMPro.Examples.RYScoreWave mScoreWave;
	[SerializeField] private TextContainer mTextContainer;
	public bool isAvailable()
	{
		return !isInUse;
	}

	void onAnimComplete() {
		animationDone();
	}

	void animationDone() {
		gameObject.SetActive(false);
		isInUse = false;
	}

	void updateAlpha(float val) {
		var color = mComboText.color;
		color.a = val;
		mComboText.color = color;
	}

	/// <summary>
	/// Follows a three-point Catmull-Rom path over 1 s: from srcPos, sideways by 0.25 at half
	/// height, then to 0.75 above. For example, srcPos (1,2,5) with random true gives the waypoints
	/// (1,2,5), (1.25,2.375,0) and (1,2.75,5). The fade starts at 0.5 s and lasts 0.5 s, so alpha
	/// reaches zero as the path ends.
	/// </summary>
	public void StartAnimation(Vector3 srcPos, Vector3 destPos, float comboCount, Color inColor, Almevia.IngredientsType type) {

		mTextContainer.width = 20;
		// The object is kept inactive until text, colors and position are all set, and is only
		// shown again further down.
		gameObject.SetActive(false);
		gameObject.transform.position = srcPos;
		var color = mComboText.color;
		color = inColor;
		color.a = 1.0f ;
		// The fill is always white, and inColor only reaches the outline.
		mComboText.color = Color.white;

		isInUse = true;
		mComboText.outlineColor = inColor;
		mComboText.text = comboCount.ToString();
		mRenderer.sortingOrder = 22;
		gameObject.transform.position = srcPos;
		// Integer Random.Range excludes its upper bound, so this is 0 or 1, giving an even
		// left/right choice.
		bool random = Random.Range(0,2) > 0 ? true : false;

		gameObject.SetActive(true);

		mScoreWave.AnimateText = true;
		mScoreWave.enabled = true;

		Vector3 endPos = srcPos;
		 Vector3 startPos = srcPos;
		 endPos.y += 0.75f;
		 float width = 0.25f;
        // Generate all waypoints based on start width half width offset at half height then go to end.
      
         Vector3[] waypoints = new Vector3[]
        {
            startPos,
            new Vector3(random ? width + startPos.x : -width + startPos.x, (endPos.y - startPos.y) *0.5f + startPos.y,
            0.0f),          
            endPos,
        };
        // Move using these waypoints.
        transform.DOPath(waypoints, 1.0f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(onAnimComplete);
        
		          mComboText.DOFade(0.0f, 0.5f).SetDelay(0.5f).SetEase(Ease.Linear);
		       
		
	}
	/// <summary>
	/// Uses a wider container (60 against 20), pins x to 0 and starts 0.5 above srcPos. The text
	/// then rises 0.7 in a straight line over 1 s with the wave effect off. The fade runs from 0.3
	/// s to 0.8 s, so the text is invisible before the move completes.
	/// </summary>
	public void StartTextAnimation(Vector3 srcPos, Vector3 destPos, string inText, Color inColor, Almevia.IngredientsType type) {
		mTextContainer.width = 60;
		gameObject.SetActive(false);
		gameObject.transform.position = srcPos;
		var color = mComboText.color;
		color = inColor;
		color.a = 1.0f ;
		mComboText.color = Color.white;

		isInUse = true;
		mComboText.outlineColor = inColor;
		mComboText.text = inText;
		mRenderer.sortingOrder = 22;

		srcPos = srcPos + new Vector3(0.0f,0.5f,0.0f);
		srcPos.x = 0;
		
		gameObject.transform.position = srcPos;
		gameObject.SetActive(true);

		mScoreWave.enabled = false;

		Vector3 endPos = srcPos;
		 endPos.y += 0.7f;
		 endPos.x = 0;
        this.transform.DOMoveY(endPos.y, 1.0f).SetEase(Ease.Linear).OnComplete(onAnimComplete);
        
		        mComboText.DOFade(0.0f, 0.5f).SetDelay(0.3f).SetEase(Ease.Linear);
		       
	}
}
