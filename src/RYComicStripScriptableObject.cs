using UnityEngine;

/// <summary>
/// A comic told on the new chef screen, strip by strip: the strips' images and where they sit, the
/// call-out bubbles and banners with their localization keys and layout, how many call-outs and
/// banners each strip shows, and the timing.
/// </summary>
public class RYComicStripScriptableObject : ScriptableObject
{
	public Sprite[] m_comicImagesSprites;
	public Vector3[] m_imageLocalPositions;
	public Vector2[] m_imageSizeDelta;

	public Sprite[] m_callOutSprites;
	public Vector3[] m_callOutLocalPositions;
	public Vector2[] m_callOutSizeDelta;
	public Vector3[] m_callOutRotaion;
	public string[] m_calloutStrings;
	public Vector3[] m_callOutStringPositions;
	public Vector2[] m_callOutStringSizeDelta;
	public int[] m_callOutCountInEachStrip;

	public string[] m_bannerStrings;
	public Color[] m_bannerStringsColor;
	public Vector3[] m_bannerStringPositions;
	public Vector2[] m_bannerStringSizeDelta;
	public Vector3[] m_bannerStringsRotaion;
	public int[] m_banerstringCountInEachStrip;

	// Seconds before each strip, and between the call-outs of a strip (0 means one second).
	public float[] m_timeBetweenEachTrip;
	public float mTimeBetweenEachCallout;
}
