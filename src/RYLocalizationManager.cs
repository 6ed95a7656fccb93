/*
 * Keeps one shared object that holds the string tables for the user's language and the TextMeshPro
 * font asset and materials that go with it. SharedInstance reads the user language on every call.
 * On the first call it sets up preferences, constructs the object, which loads three reference
 * materials, and loads the tables. Later calls reload the tables only when the language has
 * changed. getLocalizedString looks in the main table, then in the dynamic table, and otherwise
 * returns the key itself. The material getters load a per-language material once, then copy preset
 * properties from the matching reference material on every call.
 */
using System.Collections.Generic;
using System;
using TMPro;
using Almevia;
using MiniJSON;
using UnityEngine;

public class RYLocalizationManager:IDisposable
{
    private static RYLocalizationManager _manager;
    Languages m_currentLanguage;
    Dictionary<string, object> m_dictionary;
    /// <summary>
    /// Fallback table loaded from the language file name with "_d" appended; it is read only when
    /// the main table lacks a key.
    /// </summary>
    Dictionary<string, object> mDynamicLanguageDictionary;
    /// <summary>
    /// The font asset and the three materials below are caches for the current language; null means
    /// not loaded yet, and SetLocalizationLanguage sets them back to null.
    /// </summary>
    TMPro.TMP_FontAsset m_fontAsset;

    UnityEngine.Material m_titleMat;
    UnityEngine.Material m_borderMat;
    UnityEngine.Material m_textEffectMat;

	/// <summary>
	/// Reference materials are loaded once in the constructor, and their preset properties are
	/// copied onto the per-language materials.
	/// </summary>
	UnityEngine.Material m_outlineBlackMatRef;
	UnityEngine.Material m_textEffectMatRef;

	UnityEngine.Material m_titleMatRef = null;


    /// <summary>
    /// Private, so instances come only from SharedInstance, which overwrites the language set here
    /// right after construction.
    /// </summary>
    private RYLocalizationManager()
    {
        m_dictionary = new Dictionary<string, object>();
        m_currentLanguage = Languages.eEnglish;
        m_titleMatRef = Resources.Load(this.GetFontMatRefPath(TMP_RefMatType.eTitle), typeof(Material)) as Material;
        m_outlineBlackMatRef = Resources.Load(this.GetFontMatRefPath(TMP_RefMatType.eBlackBorder), typeof(Material)) as Material;
        m_textEffectMatRef = Resources.Load(this.GetFontMatRefPath(TMP_RefMatType.eTextEffect), typeof(Material)) as Material;
    }

    public Languages CURRENT_LANGUAGE
    {
        get
        {
            return m_currentLanguage;
        }
    }

    public void Dispose()
    {

    }

    public Dictionary<string, object> LanguageDictionary
    {
        get
        {
            return m_dictionary;
        }
    }

    public static RYLocalizationManager SharedInstance()
    {
        // The language is read on every call, so a changed user language is picked up here and the
        // tables are reloaded.
        Languages lan = RYUtilities.GetUserLanguage();
        if (_manager == null)
        {
            // Preference setup runs only before the first construction, not on later calls.
            RYUtilities.SetUpPreferenceFromFile();
            _manager = new RYLocalizationManager();
            _manager.m_currentLanguage = lan;
            _manager.loadDictionary();
        }
        else
        {
            if (_manager.m_currentLanguage != lan)
            {
                _manager.m_currentLanguage = lan;
                _manager.loadDictionary();
            }
        }
        return _manager;
    }
    private void loadDictionary()
    {
        string fileName = RYUtilities.getFileNameForLanguage(m_currentLanguage);
        // Json.Deserialize returns object; if the file does not hold a JSON object, the as cast
        // yields null and getLocalizedString skips that table.
        m_dictionary = Json.Deserialize(RYUtilities.LoadFromFile(fileName)) as Dictionary<string, object>;
        mDynamicLanguageDictionary = Json.Deserialize(RYUtilities.LoadFromFile(fileName + "_d")) as Dictionary<string, object>;
    }

    /// <summary>
    /// Reloads both tables for the current language even when the language has not changed.
    /// </summary>
    public void UpdateLocalization()
    {
        string fileName = RYUtilities.getFileNameForLanguage(m_currentLanguage);
        m_dictionary = Json.Deserialize(RYUtilities.LoadFromFile(fileName)) as Dictionary<string, object>;
        mDynamicLanguageDictionary = Json.Deserialize(RYUtilities.LoadFromFile(fileName + "_d")) as Dictionary<string, object>;
    }

    /// <summary>
    /// Replaces only the main table, and only when lanName equals the file name for the current
    /// language, so data for any other language is ignored; the dynamic table stays as it was.
    /// </summary>
    public void UpdateLocalization(string lanName, object data)
    {
        string fileName = RYUtilities.getFileNameForLanguage(m_currentLanguage);
        if (fileName == lanName)
        {
            m_dictionary = data as Dictionary<string, object>;
        }
    }

    /// <summary>
    /// Example: a key found in neither table, such as "PLAY", comes back as "PLAY"; an entry that
    /// is present but not a string comes back as null because of the as cast.
    /// </summary>
    public string getLocalizedString(string key)
    {
        string ret = key;

        if (m_dictionary != null && m_dictionary.ContainsKey(key))
        {
            ret = m_dictionary[key] as string;
        }
        else if (mDynamicLanguageDictionary != null && mDynamicLanguageDictionary.ContainsKey(key))
        {
            ret = mDynamicLanguageDictionary[key] as string;
        }

        return ret;
    }

    /// <summary>
    /// Stores the choice in PlayerPrefs and empties the font and material caches so their getters
    /// load again by path; it does not change m_currentLanguage or the tables.
    /// </summary>
    public void SetLocalizationLanguage(Languages lan)
    {
        UnityEngine.Debug.Log("dev--RYLocalizationManager设置语言：" + lan);
        PlayerPrefs.SetInt("LANGUAGE", (int)lan);
        m_fontAsset = null;
        m_titleMat = null;
        m_borderMat = null;
        m_textEffectMat = null;
    }

	public TMPro.TMP_FontAsset GetFontAssetFromResource()
	{
		// Loads only when nothing is cached and the RYUtilities check passes; otherwise it returns
		// whatever is cached, which may be null.
		if(m_fontAsset == null && RYUtilities.ShouldLoadCustomFontForTMP_PRIVATE())
		{
			m_fontAsset = Resources.Load(this.GetFontPath(), typeof(TMP_FontAsset)) as TMP_FontAsset;
		}
		return m_fontAsset;
	}

	public UnityEngine.Material GetTitleMatFromResource()
	{
		if(m_titleMat == null)
		{
			m_titleMat = Resources.Load(this.GetFontTitlePath(), typeof(Material)) as Material;
		}
		// The copy runs on every call, cached or not, so the per-language material picks up the
		// reference material's presets each time it is handed out.
		TMP_MaterialManager.CopyMaterialPresetProperties(m_titleMatRef, m_titleMat);
		return m_titleMat;
	}

    UnityEngine.Material GetBlackBorderMatFromResource()
    {
	    if(m_borderMat == null)
	    {
		    m_borderMat = Resources.Load(this.GetFontBlackBorderPath(), typeof(Material)) as Material;
	    }
	    TMP_MaterialManager.CopyMaterialPresetProperties(m_outlineBlackMatRef, m_borderMat);
	    return m_borderMat;
    }

    UnityEngine.Material GetBlackTextEffectMatFromResource()
    {
	    if(m_textEffectMat == null)
	    {
		    m_textEffectMat = Resources.Load(this.GetFontTextEffectPath(), typeof(Material)) as Material;
	    }
	    TMP_MaterialManager.CopyMaterialPresetProperties(m_textEffectMatRef, m_textEffectMat);
	    return m_textEffectMat;
    }

	/// <summary>
	/// Assigns a shared material only when ShouldCustomFont accepts this font type and
	/// excluded-language list; any other FontMatType leaves the text as it is.
	/// </summary>
	public void SetTextMat(TMPro.TextMeshProUGUI sourceTextAsset, FontMatType fontType, List<Languages> m_excludedLang = null)
	{
		if(RYUtilities.ShouldCustomFont(fontType, m_excludedLang))
		{
			switch (fontType) {
			case FontMatType.eTitleMat:
				sourceTextAsset.fontSharedMaterial = this.GetTitleMatFromResource ();
				break;
			case FontMatType.eBlackBorder:
				sourceTextAsset.fontSharedMaterial = this.GetBlackBorderMatFromResource ();
				break;
			case FontMatType.eTextEffect:
				sourceTextAsset.fontSharedMaterial = this.GetBlackTextEffectMatFromResource ();
				break;
			default:
				break;
			}
		}
	}

    /// <summary>
    /// Same as the TextMeshProUGUI overload, for TextMeshPro components.
    /// </summary>
    public void SetTextMat(TMPro.TextMeshPro sourceTextAsset, FontMatType fontType, List<Languages> m_excludedLang = null)
    {
	    if(RYUtilities.ShouldCustomFont(fontType, m_excludedLang))
	    {
		    switch (fontType) {
		    case FontMatType.eTitleMat:
			    sourceTextAsset.fontSharedMaterial = this.GetTitleMatFromResource ();
			    break;
		    case FontMatType.eBlackBorder:
			    sourceTextAsset.fontSharedMaterial = this.GetBlackBorderMatFromResource ();
			    break;
		    case FontMatType.eTextEffect:
			    sourceTextAsset.fontSharedMaterial = this.GetBlackTextEffectMatFromResource ();
			    break;
		    default:
			    break;
		    }
	    }
    }

	/// <summary>
	/// Languages with no case here, English for example, get string.Empty; the other path getters
	/// below follow the same rule.
	/// </summary>
	public string GetFontTitlePath()
	{
		string pathName = string.Empty;

		switch (CURRENT_LANGUAGE) {
		case Languages.eJapanese:
			pathName = "Font/Mat/Title/Japanese title";
			break;
		case Languages.eChinese:
			pathName = "Font/Mat/Title/Chinese title";
			break;
		case Languages.eThai:
			pathName = "Font/Mat/Title/Thai title";
			break;
		case Languages.eKorean:
			pathName = "Font/Mat/Title/Korean title";
			break;
		case Languages.eSimplifiedChinese:
			pathName = "Font/Mat/Title/SimplifiedChinese title";
			break;
		case Languages.eTurkish:
			pathName = "Font/Mat/Title/Turkish title";
			break;
		}

		return pathName;
	}

	public string GetFontBlackBorderPath()
	{
		string pathName = string.Empty;

		switch (CURRENT_LANGUAGE) {
		case Languages.eJapanese:
			pathName = "Font/Mat/Border/Japanese border black";
			break;
		case Languages.eChinese:
			pathName = "Font/Mat/Border/Chinese border black";
			break;
		case Languages.eThai:
			pathName = "Font/Mat/Border/Thai border black";
			break;
		case Languages.eKorean:
			pathName = "Font/Mat/Border/Korean border black";
			break;
		case Languages.eSimplifiedChinese:
			pathName = "Font/Mat/Border/SimplifiedChinese border black";
			break;
		case Languages.eTurkish:
			pathName = "Font/Mat/Border/Turkish border black";
			break;
		}

		return pathName;
	}

	public string GetFontTextEffectPath()
	{
		string pathName = string.Empty;

		switch (CURRENT_LANGUAGE) {
		case Languages.eJapanese:
			pathName = "Font/Mat/TextEffect/Japanese TextEffect";
			break;
		case Languages.eChinese:
			pathName = "Font/Mat/TextEffect/Chinese TextEffect";
			break;
		case Languages.eThai:
			pathName = "Font/Mat/TextEffect/Thai TextEffect";
			break;
		case Languages.eKorean:
			pathName = "Font/Mat/TextEffect/Korean TextEffect";
			break;
		case Languages.eSimplifiedChinese:
			pathName = "Font/Mat/TextEffect/SimplifiedChinese TextEffect";
			break;
		case Languages.eTurkish:
			pathName = "Font/Mat/TextEffect/Turkish TextEffect";
			break;
		}

		return pathName;
	}

    public string GetFontPath()
    {
        string pathName = string.Empty;

        switch (CURRENT_LANGUAGE)
        {
            case Languages.eJapanese:
            pathName = "Font/Japanese SDF";
            break;
            case Languages.eChinese:
            pathName = "Font/Chinese SDF";
            break;
            case Languages.eThai:
            pathName = "Font/Thai SDF";
            break;
            case Languages.eKorean:
            pathName = "Font/Korean SDF";
            break;
            case Languages.eSimplifiedChinese:
            pathName = "Font/SimplifiedChinese SDF";
            break;
            case Languages.eTurkish:
			pathName = "Font/Turkish SDF";
			break;
        }

        return pathName;
    }

    /// <summary>
    /// Maps each reference-material type to a fixed Resources path; the constructor uses it once
    /// for each of the three types.
    /// </summary>
    public string GetFontMatRefPath(TMP_RefMatType matType)
    {
        string pathName = string.Empty;

        switch (matType)
        {
            case TMP_RefMatType.eTitle:
            pathName = "Font/MatRef/Title";
            break;
            case TMP_RefMatType.eBlackBorder:
            pathName = "Font/MatRef/OutLine_black";
            break;
            case TMP_RefMatType.eTextEffect:
            pathName = "Font/MatRef/TextEffect";
            break;
        }

        return pathName;
    }
}
