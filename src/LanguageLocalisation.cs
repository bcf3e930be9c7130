/*
 * Picks a language from the device's system language and reads translated text from
 * comma-separated resource files. SelectLanguageCode sets two static fields, a short code and a
 * column index. GetLanguageText then loads a text asset from Resources and returns the field at
 * that index. SelectLanguageCode has to run first, or index 0 is used. The sharing and rate-text
 * classes call the two methods in that order.
 */
using UnityEngine;


public class LanguageLocalisation : MonoBehaviour
{
    /// <summary>
    /// Column index into the comma-separated translation files. It ranges from 0 to 20, so each
    /// file needs at least 21 fields.
    /// </summary>
    public static int Language;
    /// <summary>
    /// Short language code, passed on by the tweet link as its lang parameter.
    /// </summary>
    public static string StrLanguage;

    public static string GetLanguageText(string file)
    {
        // The text is split on every comma, so a single translation cannot contain a comma. For
        // example, with French selected, Language is 2 and the third field is returned.
        TextAsset textAsset = Resources.Load(file) as TextAsset;
        string tempString = textAsset.text;
        string[] tempText = tempString.Split(","[0]);
        return tempText[Language];
    }

    /// <summary>
    /// Tests the system language in a fixed order, and any language not listed falls back to "en"
    /// and index 0. The index order differs from the test order: Portuguese is 1, French is 2, and
    /// the Chinese variants are 15 and 18.
    /// </summary>
    public static void SelectLanguageCode()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            StrLanguage = "en";
            Language = 0;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            StrLanguage = "zh-cn";
            Language = 15;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            StrLanguage = "zh-tw";
            Language = 18;
        }
        else if (Application.systemLanguage == SystemLanguage.Danish)
        {
            StrLanguage = "da";
            Language = 3;
        }
        else if (Application.systemLanguage == SystemLanguage.Dutch)
        {
            StrLanguage = "nl";
            Language = 4;
        }
        else if (Application.systemLanguage == SystemLanguage.Finnish)
        {
            StrLanguage = "fi";
            Language = 5;
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            StrLanguage = "fr";
            Language = 2;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            StrLanguage = "de";
            Language = 6;
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            StrLanguage = "id";
            Language = 8;
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            StrLanguage = "it";
            Language = 9;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            StrLanguage = "ja";
            Language = 10;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            StrLanguage = "ko";
            Language = 11;
        }
        else if (Application.systemLanguage == SystemLanguage.Norwegian)
        {
            StrLanguage = "no";
            Language = 13;
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            StrLanguage = "pt";
            Language = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            StrLanguage = "ru";
            Language = 14;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            StrLanguage = "es";
            Language = 12;
        }
        else if (Application.systemLanguage == SystemLanguage.Swedish)
        {
            StrLanguage = "sv";
            Language = 16;
        }
        else if (Application.systemLanguage == SystemLanguage.Thai)
        {
            StrLanguage = "th";
            Language = 17;
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            StrLanguage = "tr";
            Language = 19;
        }
        else if (Application.systemLanguage == SystemLanguage.Greek)
        {
            StrLanguage = "gr";
            Language = 7;
        }
        else if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            StrLanguage = "ve";
            Language = 20;
        }
        else
        {
            StrLanguage = "en";

            Language = 0;
        }
    }
}
