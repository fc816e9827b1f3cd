using UnityEngine;

/// <summary>
/// Keeps the language whose strings the screens show.
/// </summary>
public class LanguageManager {

	public static SystemLanguage language;

	public static void Load(SystemLanguage newLanguage) {
		language = newLanguage;
		Debug.Log("Language: " + language);
	}
}
