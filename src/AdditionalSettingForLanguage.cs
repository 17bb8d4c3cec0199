/*
 * Serializable pairing of a language with the font file and font size to use for it.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalSettingForLanguage
{
    public Languages Language;
    public int FontSize;
    public Font FontFile;
}
