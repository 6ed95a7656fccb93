namespace Almevia
{
	/// <summary>
	/// Font material type
	/// </summary>
    public enum FontMatType
    {
        eTitleMat,
        eBlackBorder,
	    eTextEffect
    }  
}
