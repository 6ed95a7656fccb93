/*
 * Shows a pooled splash at a position when an ingredient is matched: a sprite that fades out over
 * 2.5 seconds, plus particle drops, stains and ingredient pieces tinted or textured by ingredient
 * type. displaySplash picks a branch from the ingredient type and booster and marks the object in
 * use. When the DOTween fade completes, it hides the sprite, stops the drop and stain particles
 * and frees the splash for isAvailable. Candy or empty types and the elf booster show nothing and
 * leave the splash free.
 */
using UnityEngine;
using Almevia;
using DG.Tweening;

/// <summary>
/// Ry splashes new.
/// </summary>
public class RYSplashesNew : MonoBehaviour
{
    /// <summary>
    /// True from displaySplash until the fade completes; callers use isAvailable to pick a free
    /// splash.
    /// </summary>
    bool isInUse = false;
    [SerializeField] ParticleSystem m_dropsParticle = null;
    [SerializeField] SpriteRenderer m_splashSpriteRedner = null;
    [SerializeField] ParticleSystem m_ingredientPieces = null;
    [SerializeField] ParticleSystem m_stainParticle = null;
    [SerializeField] ParticleSystem m_stainRayRight = null;
    [SerializeField] ParticleSystem m_stainRayLeft = null;
    [SerializeField] Renderer m_ingredientPiecesRenderer = null;
    [SerializeField] Renderer m_dropParticleRenderer = null;

    /// <summary>
    /// gets color on type.
    /// </summary>
    Color getColorByType(IngredientsType type)
    {
      // Tint by ingredient type, white for any type not listed. Each component is a 0–255 value
      // divided by 255, so eMeat gives about (0.96, 0.45, 0.53).
      var color = Color.white;

      switch(type)
      {
        case IngredientsType.eMeat:
          color = new Color((245f/255f), (115f/255f), (136f/255f));
        break;

        case IngredientsType.eFruits:
          color = Color.red;
        break;

        case IngredientsType.eMilkProducts:
          color = Color.yellow;
        break;
        
        case IngredientsType.eSpices:
          color = new Color((190f/255f), (92f/255f), (47f/255f));
        break;

        case IngredientsType.eVeggies:
          color =  new Color((65f/255f), (142f/255f), (27f/255f));
        break;
      }

      return color;
    }

    /// <summary>
    /// Is splash available..
    /// </summary>
    public bool isAvailable()
    {
        return !isInUse;
    }


    /// <summary>
    /// tween function on change alpha.
    /// </summary>
    void alphaChange(float val)
    {
        // Color is a struct, so the copy is changed and written back; only alpha changes.
        Color col = m_splashSpriteRedner.color;
        col.a = val;
        m_splashSpriteRedner.color = col;
    }

    /// <summary>
    /// on tween complete.
    /// </summary>
    void onComplete()
    {
        m_splashSpriteRedner.gameObject.SetActive(false);
        m_dropsParticle.Stop(true);
        m_stainParticle.Stop(true);
        isInUse = false;
    }

    /// <summary>
    /// display splash.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="type">Type.</param>
    /// <param name="set1">Ingredient set.</param>
    /// <param name="ingBooster">Booster of the ingredient.</param>
    /// <param name="isBlast">If set to <c>true</c> the stain effects are skipped.</param>
    public void displaySplash(Vector3 pos, IngredientsType type, IngredientSet set1, IngredientBoosters ingBooster, bool isBlast = false)
    {

        // These types produce no effect and isInUse is not set, so the splash stays available.
        if (type == IngredientsType.eToppingNone || RYGamePlayer.SharedInstance().IsCandyTypeIngredient(type) == true) 
        {
            //# Put an hook so if ingredient is none and we want spill.
        }
        else if (ingBooster == IngredientBoosters.eMagicalHatBooster)
        {
            isInUse = true;
            m_splashSpriteRedner.gameObject.SetActive(true);
            this.gameObject.transform.position = pos;

            // Reading Renderer.material gives this renderer its own material instance, so the
            // texture set below does not touch the shared material.
            var finalMat = m_ingredientPiecesRenderer.material;

            var firstSprite = RYCellDisplayManager.SharedInstance().getIngredientBoosterPiecesSprites((int)type, set1);

            // Copies only the sprite's rectangle out of its texture into a new texture of that
            // size. GetPixels needs the source texture to be readable, and a new texture is
            // created on every call.
            Texture2D t = new Texture2D((int)firstSprite.rect.width, (int)firstSprite.rect.height);
            var col = firstSprite.texture.GetPixels((int)firstSprite.rect.x, (int)firstSprite.rect.y, (int)firstSprite.rect.width, (int)firstSprite.rect.height);
            t.SetPixels(col);
            t.Apply();

            finalMat.mainTexture = t;

            m_ingredientPiecesRenderer.material = finalMat;

            m_ingredientPieces.Play(true);
            // Same fade as the normal branch: alpha from 1 to 0 over 2.5 s, linear, then
            // onComplete.
            DOTween.To(alphaChange, 1, 0, 2.5f).OnComplete(onComplete).SetEase(Ease.Linear);
        }
        else if(ingBooster == IngredientBoosters.eElfBooster)
        {
            //# nothing to do with elf booster.
        }
        else
        {
            isInUse = true;
            m_splashSpriteRedner.gameObject.SetActive(true);

            this.gameObject.transform.position = pos;

            // Blast splashes skip tinting and playing the drops and stains, keeping only the
            // pieces and the fading sprite.
            if (isBlast == false)
            {
                var main1 = m_stainParticle.main;
                main1.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));

                var main2 = m_stainRayRight.main;
                main2.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));

                var main3 = m_stainRayLeft.main;
                main3.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));

                m_dropsParticle.Play(true);

                m_dropParticleRenderer.material = RYCellDisplayManager.SharedInstance().getStainDropmaterial(type);

                m_stainParticle.Play(true);
            }

            var mat = RYCellDisplayManager.SharedInstance().getIngredientPiecesSprites((int)type, set1);

            // Pieces play only when a material exists for this type and set.
            if (mat != null)
            {
                m_ingredientPiecesRenderer.material = mat;
                m_ingredientPieces.Play(true);
            }

            DOTween.To(alphaChange, 1, 0, 2.5f).OnComplete(onComplete).SetEase(Ease.Linear);
        }
    }
}
