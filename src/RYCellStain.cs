  /*
   * Shows a stain image on a cell and turns its center object toward one of eight directions.
   * animateStain makes the image opaque white, then applies the rotation chosen by getRotation.
   */
  using UnityEngine;
  using UnityEngine.UI;
  
  public class RYCellStain : MonoBehaviour
  {
      public Image        m_stainImage;
      public GameObject   m_center;
      public void setStainSprite(Sprite inSp)
      {
          m_stainImage.sprite = inSp;
      }
  
      /// <summary>
      /// Maps each direction to a multiple of 45 degrees about the z axis, so eTop gives 45 and
      /// eLeft gives 135. Any unlisted value falls back to 0, which is the same as eTopRight.
      /// </summary>
      Quaternion getRotation (Almevia.Positions p)
      {
          float rot = 0 ;
          switch(p)
          {
          case Almevia.Positions.eLeft:
              rot = 135;
              break;
              
          case Almevia.Positions.eRight:
              rot = 315;
              break;
              
          case Almevia.Positions.eTop:
              rot = 45;
              break;
              
          case Almevia.Positions.eBottom:
              rot = 225;
              break;
              
          case Almevia.Positions.eTopRight:
              rot = 0;
              break;
              
          case Almevia.Positions.eTopLeft:
              rot = 90;
              break;
              
          case Almevia.Positions.eBottomLeft:
              rot = 180;
              break;
              
          case Almevia.Positions.eBottomRight:
              rot = 270;
              break;
              
          default :
              rot = 0;
              break;    
          }
              
          return Quaternion.Euler (new Vector3 (0, 0, rot) );
      }
  
      public void animateStain (Almevia.Positions p)
      {
          // Opaque white tint shows the sprite from setStainSprite at its own colors.
          m_stainImage.color = new Color(1, 1, 1, 1);
          m_center.transform.localRotation = getRotation(p);
      }
  }
