/*
 * Serializable pairing of a language with a font file, carrying no font size.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalSettingForUIText
{
    public Languages Language;
    public Font FontFile;
}
