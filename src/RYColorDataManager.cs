/*
 * Returns a Color for each ingredient type and each of many named display parts, with one public
 * getter per part. Each getter picks a hex string, usually through a switch over five ingredient
 * types, and passes it to the private HexToColor. HexToColor reads only the first six characters
 * as red, green and blue bytes and sets alpha from a flag rather than from the string. The class
 * has no per-instance state. SharedInstance creates and caches one object on first use, but the
 * public constructor still allows separate instances, and these return the same colors.
 */
using System.Globalization;
using UnityEngine;

public class RYColorDataManager
{
    /// <summary>
    /// Cached object handed out by SharedInstance. It is null until the first call to that method
    /// and is never reset or replaced afterwards.
    /// </summary>
    private static RYColorDataManager m_globalInstance;

    /// <summary>
    /// Empty constructor: there are no fields to set up, so an object made here returns exactly the
    /// same colors as the shared one.
    /// </summary>
    public RYColorDataManager()
    {
    }

    /// <summary>
    /// Creates the cached object on the first call and returns that same object on every later
    /// call. Code that calls the public constructor directly gets a separate object instead of this
    /// one.
    /// </summary>
    public static RYColorDataManager SharedInstance()
    {
        if (RYColorDataManager.m_globalInstance == null)
        {
            RYColorDataManager.m_globalInstance = new RYColorDataManager();
        }
        return RYColorDataManager.m_globalInstance;
    }

    /// <summary>
    /// Turns a hex color string into a Color. Only characters 0 to 5 are read, two per channel, so
    /// the string needs at least six hex digits, and anything after them (such as a trailing alpha
    /// pair) is ignored. Alpha comes only from withoutAlpha: 255 (opaque) when false, 0 (fully
    /// transparent) when true. The Color32 result converts implicitly to Color, with each byte
    /// scaled by 1/255.
    /// </summary>
    private Color HexToColor(string hex, bool withoutAlpha = false)
    {
        // Each pair is parsed as an unsigned hex byte regardless of letter case, so "ff", "FF" and
        // "Ff" all give 255. A non-hex pair makes byte.Parse throw FormatException, and a string
        // shorter than six characters makes Substring throw ArgumentOutOfRangeException.
        byte red = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte green = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte blue = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        // Example: "fff5ed" with withoutAlpha false becomes Color32(255, 245, 237, 255), which
        // converts to roughly Color(1.0, 0.961, 0.929, 1.0).
        if (!withoutAlpha)
        {
            return new Color32(red, green, blue, 255);
        }
        // Reached only when withoutAlpha is true. The RGB values are kept but the color is fully
        // transparent. Only the two glow getters near the end pass true.
        return new Color32(red, green, blue, 0);
    }

    /// <summary>
    /// Plain opaque white: "ffffff" parses to 255 for every channel, and alpha is 255 because false
    /// is passed.
    /// </summary>
    public Color GetDefalultColor()
    {
        return this.HexToColor("ffffff", false);
    }

    /// <summary>
    /// The trailing "FF" is never read. The result is Color32(170, 170, 170, 255), since 0xAA is
    /// 170, and alpha comes from the false flag, not from the string.
    /// </summary>
    public Color GetChefUnlockDullColor()
    {
        return this.HexToColor("AAAAAAFF", false);
    }

    /// <summary>
    /// Fills hexCode with one code for each of the five ingredient types. HexToColor needs six
    /// characters, so any type passed here has to match one of these cases. eSpices and eFruits
    /// share the same code, so they give identical colors, and changing one does not change the
    /// other.
    /// </summary>
    public Color GetChefUpgradePatternBgColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eSpices:
                hexCode = "fff5ed";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "fff5ed";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "fefee2";
                break;
            case Almevia.IngredientsType.eVeggies:
                hexCode = "ecffe3";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "fff1f5";
                break;
        }
        // A single conversion point for all branches, with alpha opaque because false is passed.
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Uses the same switch pattern as the other per-type getters: one six-digit code per type,
    /// opaque alpha. The case order differs from GetChefUpgradePatternBgColor, but order has no
    /// effect when the switch is on distinct constants.
    /// </summary>
    public Color GetChefScreenDotPatternColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "98ff9a";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "ffe060";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ff6d6c";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "f3a071";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "ffa8cd";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// These codes have eight characters, and HexToColor drops the last pair. For example,
    /// "0E5C42FF" gives Color32(14, 92, 66, 255), so editing the trailing pair changes nothing.
    /// </summary>
    public Color GetChefScreenGradientColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "0E5C42FF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "BF7A27FF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "5A1547FF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "560F0FFF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "A53538FF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Eight-character codes again. Only the first six digits decide the color, and alpha is always
    /// 255 here.
    /// </summary>
    public Color GetChefDescriptionColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "98FF9AFF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "FFFF9FFF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FB8B8BFF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "E6A67FFF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "F6B5F5FF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Returns the same colors as GetChefBoosterDescriptionColor for eVeggies, eMilkProducts and
    /// eSpices; only eFruits and eMeat differ. The two methods hold separate copies, so a change to
    /// a shared color must be made in both.
    /// </summary>
    public Color GetChefBoosterNameColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "B6FFC0FF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "F3FF9EFF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FFB2B2FF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "FFB88DFF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FF98D6FF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Returns one opaque Color per type. As with the other eight-character codes, the trailing
    /// pair has no effect on the result.
    /// </summary>
    public Color GetChefBgInfoGradient(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "D8FF8DFF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "FFF2BFFF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FFACACFF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "FFC498FF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FFC1E1FF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Example: eFruits "FF8383FF" becomes Color32(255, 131, 131, 255), since 0x83 is 131 and the
    /// final "FF" is skipped.
    /// </summary>
    public Color GetChefBoosterDescriptionColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "B6FFC0FF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "F3FF9EFF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FF8383FF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "FFB88DFF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FFCEECFF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Mixes six- and eight-character codes in one switch. Both forms give the same kind of result
    /// because only the first six digits are read and alpha comes from the flag. The eVeggies code
    /// matches the eVeggies code in GetChefScreenDotPatternColor.
    /// </summary>
    public Color GetChefScreenTextColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "98ff9a";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "E9FF53FF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FF7070FF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "E6A67FFF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FF9CF0FF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Per-type panel colors written as eight-character codes, with the final pair unused and alpha
    /// fixed at 255.
    /// </summary>
    public Color GetChefScreenCardPanelColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "478A23FF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "8F8400FF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "944136FF";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "79522FFF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "97475FFF";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit lower-case codes. Parsing with NumberStyles.HexNumber reads them the same as
    /// upper-case digits.
    /// </summary>
    public Color GetCardBasePanelColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "6d9c54";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "f6e57e";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "e05a59";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "d98758";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "f986a7";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// One opaque color per ingredient type, in the same switch-then-convert shape as the others.
    /// </summary>
    public Color GetInfoBasePanelColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "809c74";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "a1a075";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "cf6766";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "a5826e";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "ba8191";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// The eMeat code is the same as eMeat in GetScoreChefLineBaseAndTintColor, so both return
    /// Color32(156, 95, 112, 255).
    /// </summary>
    public Color GetChafGlowLineColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "a4ff5c";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "fffd56";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ff3235";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "ff812f";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "9c5f70";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per type, converted with opaque alpha.
    /// </summary>
    public Color GetHeaderBaseColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "c7f5af";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "fbeda0";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ffb5b4";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "ffcfb4";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "ffcad9";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per type, converted with opaque alpha.
    /// </summary>
    public Color GetHeaderBorderColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "83cc47";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "f9da5e";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "f86565";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "f69a65";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "ff92b1";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Ignores ingredientsType and returns opaque black, Color32(0, 0, 0, 255), for every input.
    /// The parameter is accepted but never read.
    /// </summary>
    public Color GetLockChefColor(Almevia.IngredientsType ingredientsType)
    {
        return this.HexToColor("000000", false);
    }

    /// <summary>
    /// One opaque color per type. eMeat shares its code with GetChafGlowLineColor.
    /// </summary>
    public Color GetScoreChefLineBaseAndTintColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "667f5b";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "7f7d5b";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "946666";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "8f674d";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "9c5f70";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per ingredient type, with alpha 255.
    /// </summary>
    public Color GetChefScreenBadgeInfoColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "64baa7";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "ffe360";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "dd6c84";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "bc886c";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "fe75bb";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per ingredient type, with alpha 255.
    /// </summary>
    public Color GetInnerRingShadowColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "a4bb81";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "bfc081";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "cd9b9a";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "bdaa9c";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "c4a1ab";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// eSpices is written with a trailing pair while the other types use six digits. Both produce
    /// the same kind of result, because the extra pair is skipped and alpha comes from the flag.
    /// </summary>
    public Color GetSkillCardNameHolderColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "4C7D3F";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "9B874A";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "98403F";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "624027FF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "A65476";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Upper-case six-digit codes, with opaque alpha.
    /// </summary>
    public Color GetSkillCardNameColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "B6F5AF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "E6F5AF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "F5AFB6";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "F5EDAF";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "F5AFC5";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// The eMilkProducts code "fbeda0" also appears in GetHeaderBaseColor and
    /// GetInfoBoosterBorderColor, so all three return Color32(251, 237, 160, 255) for that type.
    /// </summary>
    public Color GetInfoBoosterTitleBaseColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "d3eec9";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "fbeda0";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ff9493";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "fad0d0";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "f5a5bc";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// eSpices and eMeat share "f8d6d6". The eMilkProducts and eFruits codes match those in
    /// GetInfoBoosterTitleBaseColor, so several types and methods return identical colors.
    /// </summary>
    public Color GetInfoBoosterBorderColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "e2ffd6";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "fbeda0";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ff9493";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "f8d6d6";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "f8d6d6";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per ingredient type, with alpha 255.
    /// </summary>
    public Color GetInfoBoosterNameColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "618140";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "b9a450";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "d65455";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "a47a7a";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "b37c8c";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per ingredient type, with alpha 255.
    /// </summary>
    public Color GetInfoBoosterDescriptionColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "699c59";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "b9ad6c";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ee7172";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "c09494";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "c992a2";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Example: eVeggies "4cae09" becomes Color32(76, 174, 9, 255).
    /// </summary>
    public Color GetInfoBoosterLevelColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "4cae09";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "d1b412";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "f44243";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "c37560";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "e97597";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per ingredient type, with alpha 255.
    /// </summary>
    public Color GetInfoScreenRayColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "6cca45";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "e3c104";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "ff6a6a";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "c9735c";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "ed698e";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Passes true to HexToColor, so every result has alpha 0. The RGB from the code is kept, but
    /// the color is fully transparent unless the caller raises its alpha. Example: eSpices "FB8C00"
    /// gives Color32(251, 140, 0, 0).
    /// </summary>
    public Color GetNewChefOpenGlowOuter(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "FFFA5A";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "FFF85A";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FF6B5A";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "FB8C00";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FFE3E3";
                break;
        }
        return this.HexToColor(hexCode, true);
    }

    /// <summary>
    /// Unlike the earlier switches, hexCode starts as "FFFFFF", so a type without its own case
    /// still parses and gives white. True is passed here as well, so alpha is 0; for example,
    /// eFruits "FFF3B0" gives Color32(255, 243, 176, 0).
    /// </summary>
    public Color GetNewChefOpenGlowInner(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = "FFFFFF";
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "FFFFFF";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "FFFFFF";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FFF3B0";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "FFF49A";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FFFEDB";
                break;
        }
        return this.HexToColor(hexCode, true);
    }

    /// <summary>
    /// The starting value "28A500" equals the eVeggies case, so any type without its own case gets
    /// the eVeggies color. Alpha is 255 because false is passed.
    /// </summary>
    public Color GetNewChefOpenChefNameAtUnlock(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = "28A500";
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "28A500";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "D0A109";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "FF0001";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "784B34";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "FF6BE8";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Six-digit codes, one per type, converted with alpha 255 even though the result is used as a
    /// layer color.
    /// </summary>
    public Color GetChefInfoAlphaLayerColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        switch (ingredientsType)
        {
            case Almevia.IngredientsType.eVeggies:
                hexCode = "458523";
                break;
            case Almevia.IngredientsType.eMilkProducts:
                hexCode = "8B8000";
                break;
            case Almevia.IngredientsType.eFruits:
                hexCode = "8E4035";
                break;
            case Almevia.IngredientsType.eSpices:
                hexCode = "74502E";
                break;
            case Almevia.IngredientsType.eMeat:
                hexCode = "94445C";
                break;
        }
        return this.HexToColor(hexCode, false);
    }

    /// <summary>
    /// Ignores ingredientsType. hexCode is set to "FFFFFF" before use, so every call returns opaque
    /// white, the same as GetDefalultColor.
    /// </summary>
    public Color GetNewChefOpenUnlockTextColor(Almevia.IngredientsType ingredientsType)
    {
        string hexCode = string.Empty;
        hexCode = "FFFFFF";
        return this.HexToColor(hexCode, false);
    }
}
