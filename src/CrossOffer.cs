/*
 * Holds one cross-promotion entry filled from a dictionary by SerializableClass.Load. It picks a
 * description by system language and opens the bundle link on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossOffer : SerializableClass
{
    public CrossOffer(Dictionary<string, object> data)
    {
        Load(data);
    }

    public string name;
    /// <summary>
    /// The Russian, Chinese and Portuguese texts are used only when they are non-empty. Any other
    /// language, or a missing translation, falls back to description.
    /// </summary>
    public string Description
    {
        get
        {
            if (Application.systemLanguage == SystemLanguage.Russian && !string.IsNullOrEmpty(description_ru))
                return description_ru;

            if (Application.systemLanguage == SystemLanguage.Chinese && !string.IsNullOrEmpty(description_zn))
                return description_zn;

            if (Application.systemLanguage == SystemLanguage.Portuguese && !string.IsNullOrEmpty(description_pt))
                return description_pt;

            return description;
        }
    }
    string description;
    string description_ru;
    string description_zn;
    string description_pt;

    string bundle;
    public string image;

    public void OpenLink()
    {
        Application.OpenURL(bundle);
    }
}
