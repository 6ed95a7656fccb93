using TMPro;
using UnityEngine;

/// <summary>
/// Bends the text of its TextMesh Pro label into an arch (the middle highest, the ends lower and
/// leaning out), as on the chef ring's "special" tag. WarpText bends the current text; it is called
/// again after the text changes.
/// </summary>
public class RYTMPCurvedText : MonoBehaviour
{
	// The angle of the arc the whole text spans.
	[SerializeField]
	private float m_arcAngle = 60f;

	public void WarpText()
	{
		TMP_Text label = GetComponent<TMP_Text>();
		label.ForceMeshUpdate();
		TMP_TextInfo textInfo = label.textInfo;

		// The text's extent along its baseline.
		float minX = float.MaxValue, maxX = float.MinValue;
		for (int i = 0; i < textInfo.characterCount; i++)
		{
			TMP_CharacterInfo charInfo = textInfo.characterInfo[i];
			if (!charInfo.isVisible)
			{
				continue;
			}
			Vector3[] vertices = textInfo.meshInfo[charInfo.materialReferenceIndex].vertices;
			minX = Mathf.Min(minX, vertices[charInfo.vertexIndex].x);
			maxX = Mathf.Max(maxX, vertices[charInfo.vertexIndex + 2].x);
		}
		float width = maxX - minX;
		if (width <= 0f || m_arcAngle <= 0f)
		{
			return;
		}
		float radius = width / (m_arcAngle * Mathf.Deg2Rad);
		float middle = minX + width / 2f;

		for (int i = 0; i < textInfo.characterCount; i++)
		{
			TMP_CharacterInfo charInfo = textInfo.characterInfo[i];
			if (!charInfo.isVisible)
			{
				continue;
			}
			Vector3[] vertices = textInfo.meshInfo[charInfo.materialReferenceIndex].vertices;
			int v = charInfo.vertexIndex;
			// Each letter turns about the middle of its baseline to its place on the arc.
			Vector3 baseline = new Vector3((vertices[v].x + vertices[v + 2].x) / 2f, vertices[v].y, 0f);
			float angle = (baseline.x - middle) / width * m_arcAngle;
			float rad = angle * Mathf.Deg2Rad;
			Vector3 onArc = new Vector3(middle + radius * Mathf.Sin(rad), baseline.y + radius * (Mathf.Cos(rad) - 1f), 0f);
			Matrix4x4 matrix = Matrix4x4.TRS(onArc, Quaternion.Euler(0f, 0f, -angle), Vector3.one);
			for (int k = 0; k < 4; k++)
			{
				vertices[v + k] = matrix.MultiplyPoint3x4(vertices[v + k] - baseline);
			}
		}

		for (int i = 0; i < textInfo.meshInfo.Length; i++)
		{
			textInfo.meshInfo[i].mesh.vertices = textInfo.meshInfo[i].vertices;
			label.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
		}
	}
}
