/*
 * On start, sets the localization language from the operating system's language: Russian,
 * Belarusian and Ukrainian give "Russian", and any other language gives "English".
 */
using UnityEngine;

public class LanguageSelection : MonoBehaviour
{
    void Start()
    {
        Localization.language = this.GetBestLanguage();
    }

    string GetBestLanguage()
    {
        var lang = Application.systemLanguage;
        switch (lang)
        {
            case SystemLanguage.Russian:
            case SystemLanguage.Belarusian:
            case SystemLanguage.Ukrainian:
                return "Russian";
            default:
                return "English";
        }
    }
}
