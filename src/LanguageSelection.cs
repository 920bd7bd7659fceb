/*
 * Fills the popup with the names of the localization's language assets, marks the current language
 * as selected, and writes the user's choice back to Localization.
 */
using UnityEngine;

/// <summary>
/// This script, as the name implies, allows you to select a language from the list of available ones.
/// For more information visit the Localization Tutorial Included With NGUI.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		// The popup reports a choice by calling the method named here on this GameObject, so
		// renaming OnLanguageSelection also requires changing this string.
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList ()
	{
		// With no instance or no language list, the popup keeps its existing items.
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null asset entries are skipped, so list positions need not match the languages
				// array.
				if (asset != null) mList.items.Add(asset.name);
			}
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null) Localization.instance.currentLanguage = language;
	}
}
