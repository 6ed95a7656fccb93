// Stand-in for TextMesh Pro's TMP_TextInfo, TMP_CharacterInfo and TMP_MeshInfo: one character entry a character, with a quad of four vertices for each visible one.
using UnityEngine;

namespace TMPro
{
	public struct TMP_CharacterInfo
	{
		public bool isVisible;
		public int materialReferenceIndex;
		public int vertexIndex;
	}

	public struct TMP_MeshInfo
	{
		public Mesh mesh;
		public Vector3[] vertices;
	}

	public class TMP_TextInfo
	{
		public int characterCount;
		public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
		public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { mesh = new Mesh(), vertices = new Vector3[0] } };

		// Lays the characters out on one line: each visible character gets a quad (bottom-left,
		// top-left, top-right, bottom-right) of half the font size in width, in mesh 0.
		internal void Build(string text, float fontSize)
		{
			characterCount = text.Length;
			characterInfo = new TMP_CharacterInfo[text.Length];
			int visible = 0;
			for (int i = 0; i < text.Length; i++)
			{
				bool isVisible = !char.IsWhiteSpace(text[i]) && !char.IsControl(text[i]);
				characterInfo[i] = new TMP_CharacterInfo { isVisible = isVisible, vertexIndex = isVisible ? visible * 4 : 0 };
				if (isVisible) visible++;
			}
			float w = fontSize * 0.5f;
			var vertices = new Vector3[visible * 4];
			for (int v = 0; v < visible; v++)
			{
				vertices[v * 4 + 0] = new Vector3(v * w, 0, 0);
				vertices[v * 4 + 1] = new Vector3(v * w, fontSize, 0);
				vertices[v * 4 + 2] = new Vector3(v * w + w, fontSize, 0);
				vertices[v * 4 + 3] = new Vector3(v * w + w, 0, 0);
			}
			meshInfo[0].vertices = vertices;
			meshInfo[0].mesh.vertices = (Vector3[])vertices.Clone();
		}

		// A copy of each mesh's vertices, for effects that move the vertices from their first places.
		public TMP_MeshInfo[] CopyMeshInfoVertexData()
		{
			var copy = new TMP_MeshInfo[meshInfo.Length];
			for (int i = 0; i < meshInfo.Length; i++)
				copy[i] = new TMP_MeshInfo { mesh = meshInfo[i].mesh, vertices = (Vector3[])meshInfo[i].vertices.Clone() };
			return copy;
		}
	}
}
