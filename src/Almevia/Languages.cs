/*
 * Twelve languages numbered 0 to 11; eEnglish at 0 is the value of an unset field.
 */
namespace Almevia
{
	/// <summary>
	/// Languages
	/// </summary>
    public enum Languages
    {
        eEnglish,
        eGerman,
        eItalian,
        eSpanish,
        eFrench,
        eJapanese,
        eChinese,
        eThai,
        eKorean,
        eSimplifiedChinese,
        ePortuguese,
	    eTurkish
    }  
}
