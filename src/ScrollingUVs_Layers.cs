/*
 * Adds rate times frame time to a UV offset each LateUpdate, then writes it into the named texture
 * property.
 */
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour 
{
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	Vector2 uvOffset = Vector2.zero;
	void LateUpdate() 
	{
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		// The offset keeps advancing while the renderer is disabled.
		if( GetComponent<Renderer>().enabled )
		{
			// Changing sharedMaterial affects every renderer using it.
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset( textureName, uvOffset );
		}
	}
}
