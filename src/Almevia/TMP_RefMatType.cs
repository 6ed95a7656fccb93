namespace Almevia
{
	/// <summary>
	/// Text mesh reference material type
	/// </summary>
    public enum TMP_RefMatType
    {
        eTitle,
        eBlackBorder,
	    eTextEffect
    }  
}
