/*
 * Picks the UI font, TextMeshPro font asset and per-weight material for the current language. The
 * scene's FontManager registers itself in Awake, and the static getters forward to it or return
 * null while no instance is alive. Each instance getter reads ReefPrefs.language on every call,
 * using the Japanese set for Japanese and the Korean set for any other language.
 */
using System;
using UnityEngine;

public enum FontType
{
    Light,
    Regular,
    Medium,
    Bold,
    Black
}

[System.Serializable]
public class FontInfo
{
    public FontType type;
    public Material mat;
    public TMPro.TMP_FontAsset font;
}

/// <summary>
/// One language's font set. fontInfo maps each FontType weight to a material and font asset.
/// </summary>
[System.Serializable]
public class Font_Base
{
    public UnityEngine.Font font;
    public TMPro.TMP_FontAsset fontPro;
    public FontInfo[] fontInfo;

    public UnityEngine.Font GetFont()
    {
        return font;
    }

    public TMPro.TMP_FontAsset GetFontPro()
    {
        return fontPro;
    }

    /// <summary>
    /// Linear scan that returns the first entry whose weight matches. If no entry has that weight,
    /// the result is null.
    /// </summary>
    public Material GetMaterial(FontType type)
    {
        for(int i=0; i< fontInfo.Length; ++i)
        {
            if(fontInfo[i].type == type)
            {
                return fontInfo[i].mat;
            }
        }

        return null;
    }
}


[Version("v4")]
public class FontManager : MonoBehaviour
{
    public Font_Base fontKR;
    public Font_Base fontJP;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. If a second FontManager wakes later, it replaces the
    /// first.
    /// </summary>
    private static FontManager __this;

    public static UnityEngine.Font GetFont()
    {
        if (__this == null)
        {
            return null;   
        }
        return __this.__GetFont();
    }
    
    public static TMPro.TMP_FontAsset GetFontPro()
    {
        if (__this == null)
        {
            return null;   
        }
        return __this.__GetFontPro();
    }

    public static Material GetMaterial(FontType type)
    {
        if (__this == null)
        {
            return null;   
        }
        
        return __this.__GetMaterial(type);
    }

    private void Awake()
    {
        __this = this;
    }

    private void OnDestroy()
    {
        __this = null;
    }

    /// <summary>
    /// The switch has only a Japanese case, so every other language falls through to fontKR.
    /// </summary>
    public UnityEngine.Font __GetFont()
    {
        switch(ReefPrefs.language)
        {
            case SystemLanguage.Japanese:
            {
                return fontJP.GetFont();
            }
        }

        return fontKR.GetFont();
    }

    public TMPro.TMP_FontAsset __GetFontPro()
    {
        switch(ReefPrefs.language)
        {
            case SystemLanguage.Japanese:
            {
                return fontJP.GetFontPro();
            }
        }

        return fontKR.GetFontPro();
    }

    public Material __GetMaterial(FontType type)
    {
        switch(ReefPrefs.language)
        {
            case SystemLanguage.Japanese:
            {
                return fontJP.GetMaterial(type);
            }
        }

        return fontKR.GetMaterial(type);
    }
}
