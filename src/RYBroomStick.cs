/*
 * Pooled broom sweep. startSweeping loops the broom's skeleton animation while it spins and grows
 * from 0.4 scale to full size over one second. It then plays particles and moves linearly along
 * the given path over 2.4 s, after which OnComplete hides it and frees it for reuse.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Almevia;

public class RYBroomStick : MonoBehaviour {
	private bool isInUse;
	[SerializeField]
	private cellSpinAnimationModel m_cellSpinModel;
	[SerializeField]
	private ParticleSystem mParticle;

	public bool isAvailable(){
		return !isInUse;
	}

	public void startSweeping(Vector3[] path){
		this.gameObject.transform.localScale = new Vector3 (0.4f, 0.4f, 0);
		this.gameObject.SetActive (true);
		isInUse = true;

		SkeletonDataAsset skeletonData = RYCellDisplayManager.SharedInstance ().getSkeletonDataForCell (IngredientsType.eBroomStick, IngredientSet.eFruits);
		m_cellSpinModel.setSkeletonAsset (skeletonData);
		m_cellSpinModel.playAnimation ("broom_active",true);
		this.gameObject.transform.DORotate(new Vector3(0,0,360),1).SetRelative();
		this.gameObject.transform.DOScale(Vector3.one,1).OnComplete(() => {

			mParticle.Play(true);
			this.gameObject.transform.DOPath(path, 2.4f, PathType.Linear, PathMode.Full3D, 10).OnComplete( 
				OnComplete).SetEase(Ease.Linear);

		});
	}

	private void OnComplete(){
		this.gameObject.SetActive (false);
		mParticle.Play(false);
		isInUse = false;
	}


}
