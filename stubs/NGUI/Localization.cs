// Stand-in for NGUI 2's Localization: the current language's dictionary, read from JSON text assets Resources/Localization/<Language> ({"key": "text", ...}).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;

	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInst == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	public string startingLanguage = "English";
	// The language files; when none are set, every text asset under Resources/Localization.
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			startingLanguage = value;
			if (!string.IsNullOrEmpty(value))
			{
				if (languages != null)
					foreach (TextAsset asset in languages)
						if (asset != null && asset.name == value) { Load(asset); return; }
				TextAsset txt = Resources.Load("Localization/" + value) as TextAsset;
				if (txt != null) { Load(txt); return; }
			}
			mDictionary.Clear();
			PlayerPrefs.DeleteKey("Language");
		}
	}

	void Awake()
	{
		if (mInst != null && mInst != this) { Destroy(gameObject); return; }
		mInst = this;
		DontDestroyOnLoad(gameObject);
		if (languages == null || languages.Length == 0)
		{
			List<TextAsset> found = new List<TextAsset>();
			foreach (Object o in Resources.LoadAll("Localization")) if (o is TextAsset) found.Add((TextAsset)o);
			languages = found.ToArray();
		}
		currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
		if (string.IsNullOrEmpty(mLanguage) && languages.Length > 0) currentLanguage = languages[0].name;
	}

	void Load(TextAsset asset)
	{
		mLanguage = asset.name;
		PlayerPrefs.SetString("Language", mLanguage);
		mDictionary.Clear();
		Hashtable table = MiniJSON.jsonDecode(asset.text) as Hashtable;
		if (table != null) foreach (DictionaryEntry e in table) mDictionary[(string)e.Key] = e.Value as string;
	}

	// The text for key in the current language; the key itself when it has none.
	public string Get(string key)
	{
		string val;
		return key != null && mDictionary.TryGetValue(key, out val) && val != null ? val : key;
	}
}
