// Stand-in for NGUI's UIPopupList and Localization (NGUI not available here): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of choices; a new selection is sent as functionName(selection) to eventReceiver. Nothing is drawn:
/// the host chooses by setting selection.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName;
	[SerializeField] string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

/// <summary>
/// Holds the language assets and which one is current; the latest awakened instance is the instance.
/// </summary>
public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public TextAsset[] languages;
	[SerializeField] string mLanguage;

	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = FindObjectOfType<Localization>();
			return mInstance;
		}
	}

	/// <summary>
	/// The current language's name (the first language when none was chosen); only names of languages are taken.
	/// </summary>
	public string currentLanguage
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage) && languages != null)
			{
				foreach (TextAsset asset in languages) if (asset != null) return asset.name;
			}
			return mLanguage;
		}
		set
		{
			if (languages == null) return;
			foreach (TextAsset asset in languages) if (asset != null && asset.name == value) mLanguage = value;
		}
	}

	void Awake () { mInstance = this; }

	void OnDestroy () { if (mInstance == this) mInstance = null; }
}
