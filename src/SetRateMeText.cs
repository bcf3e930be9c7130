/*
 * Fills the Text on this object once at Start with the rate prompt from "RateTranslations" in the
 * device language.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetRateMeText : MonoBehaviour {

    private Text rateText;

    private void Start()
    {
        LanguageLocalisation.SelectLanguageCode();
        rateText = GetComponent<Text>();
        rateText.text = LanguageLocalisation.GetLanguageText("RateTranslations");
    }
}
