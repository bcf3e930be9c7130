/*
 * Downloads the ad configuration, caches it in PlayerPrefs and turns it into a list of AdData
 * entries that other code looks up by ad name. InitializeAds is a coroutine: it fetches the text
 * with WWW, falls back to the cached copy when the fetch fails, and hands the text to CreateInfo.
 * CreateInfo parses the text by hand and sets hasData. Lookups return nothing while Ads-Removed is
 * nonzero. CheckBootUpAd reads the StartUp key written by RefreshAdsData to choose between the
 * first-start and second-start flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Utils;

/// <summary>
/// One parsed entry. Each of the two flags is true only when its source field was exactly "1".
/// </summary>
[Serializable]
public class AdData
{
    public string adName;
    public string adType;
    public string adKey;

    public bool showOnFirstStart;
    public bool showOnSecondStart;
}

public class GetAdsData : IDisposable, IDependency
{
    GameObject current;

    private List<AdData> adDataArray = new List<AdData>();
    /// <summary>
    /// PlayerPrefs key that holds the configuration text from the last fetch that had data.
    /// </summary>
    private const string ADSPREF = "AdvertisementInformation";
    private string adsInfo;
    bool hasData = false;
    public bool showOnFirstBoot = false;
    public bool showOnSecondBoot = false;

    /// <summary>
    /// This goes false at the start of each InitializeAds and back to true only once CreateInfo has
    /// parsed some text, so a refresh that finds nothing leaves it false.
    /// </summary>
    public bool HasAdsData
    {
        get
        {
            return hasData;
        }
    }

    public string url;

    public IEnumerator InitializeAds()
    {
        hasData = false;
        // The A/B variant is chosen once and then kept. The integer Random.Range(0, 2) yields 0 or
        // 1; 1 maps to ".A" and 0 to ".B".
        if (!PlayerPrefs.HasKey("adsBundleVersion"))
        {
            int version = UnityEngine.Random.Range(0, 2);
            PlayerPrefs.SetInt("adsBundleVersion", version);
        }

        string versionCode = PlayerPrefs.GetInt("adsBundleVersion") == 1 ? ".A" : ".B";

        url = "http://ads-config.example/trailsystem/api/get?os=android&bundleid=" + GlobalAppInfoData.AndroidAdsDataBundleID + versionCode;

        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if (url != string.Empty && url != "unexpected_platform")
            {
                WWW www = new WWW(url);
                yield return www;

                // A failed request yields an empty string here, which triggers the cached fallback
                // below.
                adsInfo = string.IsNullOrEmpty(www.error) ? www.text : string.Empty;
                www.Dispose();

                if(adsInfo == string.Empty)
                {
                    if(PlayerPrefs.GetString(ADSPREF) != string.Empty)
                    {
                        adsInfo = PlayerPrefs.GetString(ADSPREF);
                    }
                }

                adDataArray.Clear();
                // An empty JSON array counts as no data, so it neither overwrites the cache nor
                // sets hasData.
                if (adsInfo != string.Empty && adsInfo != "[]")
                {
                    PlayerPrefs.SetString(ADSPREF, adsInfo);
                    CreateInfo(adsInfo);
                }
            }
            else
            {
                if(PlayerPrefs.GetString(ADSPREF) != string.Empty)
                {
                    adsInfo = PlayerPrefs.GetString(ADSPREF);
                    if (adsInfo != string.Empty && adsInfo != "[]")
                    {
                        CreateInfo(adsInfo);
                    }
                }
            }
        }
        else
        {
            // With ads removed, the list is emptied and hasData stays false.
            adDataArray.Clear();
        }
    }

    /// <summary>
    /// Parses a JSON array of flat objects by hand, without a JSON library. Splitting on "},{"
    /// gives one chunk per object. Commas become line breaks; brackets, braces, quotes and
    /// backslashes are stripped; and the known key prefixes are removed, leaving one value per line
    /// in source order. Example:
    /// {"trail_marker":"ADBannerA","adv_type":"banner","api_key":"k1","show_in_first_time":"1","show_in_second_time":"0"}
    /// becomes the lines ADBannerA, banner, k1, 1 and 0. This requires values without commas and
    /// fields in this order.
    /// </summary>
    void CreateInfo(string info)
    {
        string[] entries = info.Split(new string[] { "},{" }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < entries.Length; i++)
        {
            string replacedCommaString = entries[i].Replace(",", "\n");
            string cleanedString = Regex.Replace(replacedCommaString, @"[[{]|[}]]|[""]|[{]|[}]", string.Empty);

            cleanedString = cleanedString.Replace("\\", string.Empty);

            cleanedString = cleanedString.Replace("trail_marker:", string.Empty)
                                         .Replace("adv_type:", string.Empty)
                                         .Replace("api_key:", string.Empty)
                                         .Replace("show_in_first_time:", string.Empty)
                                         .Replace("show_in_second_time:", string.Empty);

            string[] dataArray = cleanedString.Split(new char[] { '\n' });

            SetAdsValue(dataArray);
        }

        hasData = true;
    }

    /// <summary>
    /// Maps fields by position: 0 is the name, 1 the type, 2 the key, and 3 and 4 the start flags.
    /// Chunks with fewer than five fields are dropped, and any extra fields are ignored.
    /// </summary>
    void SetAdsValue(string[] value)
    {
        if (value.Length < 5)
        {
            return;
        }

        AdData newData = new AdData();

        newData.adName = value[0];
        newData.adType = value[1];
        newData.adKey = value[2];

        newData.showOnFirstStart = value[3] == "1" ? true : false;
        newData.showOnSecondStart = value[4] == "1" ? true : false;

        adDataArray.Add(newData);
    }

    public bool CheckBootUpAd(string adName)
    {
        // StartUp is 1 on the very first launch and 2 afterwards, as set by RefreshAdsData.Awake.
        // Any other value, including 0 for a missing key, counts as a later start.
        bool firstBoot = PlayerPrefs.GetInt("StartUp") == 1 ? true : false;

        if (firstBoot)
        {
            // Returns true if any entry with this name has the flag set; every entry sharing the
            // name is checked.
            foreach (AdData thedata in adDataArray)
            {
                if (adName == thedata.adName && thedata.showOnFirstStart == true)
                {
                    return true;
                }
            }
        }
        else
        {
            foreach (AdData thedata in adDataArray)
            {
                if (adName == thedata.adName && thedata.showOnSecondStart == true)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool CheckIfAdExistByString(string value)
    {
        // While ads are removed this returns false. The log line below is written for every false
        // result.
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            foreach (AdData thedata in adDataArray)
            {
                if (value == thedata.adName)
                {
                    return true;
                }
            }
        }

        Debug.Log(string.Format("[{0}] Ad by the name : \"{1}\" not found or doesn't exist!", this, value));

        return false;
    }

    public string GetAdCodeByString(string value)
    {
        // Returns the key of the first entry with a matching name, or string.Empty when ads are
        // removed or no entry matches. BannerLoop treats string.Empty as no banner.
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            foreach (AdData thedata in adDataArray)
            {
                if (value == thedata.adName)
                {
                    return thedata.adKey;
                }
            }
        }
        return string.Empty;
    }

    public void Dispose()
    {
        Debug.Log("This dispose function exists becauze Jordan was to lazy to write decent code.");
    }
}
