/*
 * Looks up UI strings in the Localisation resource, a JSON object mapping each key to its text per
 * language. Russian is used for a Russian, Ukrainian or Belarusian system language and English
 * otherwise; a key with no text is returned as it is.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class Localisation
{
	private static Dictionary<string, Dictionary<string, string>> _strings;

	private static Languages Language
	{
		get
		{
			if (Application.systemLanguage == SystemLanguage.Russian
				|| Application.systemLanguage == SystemLanguage.Ukrainian
				|| Application.systemLanguage == SystemLanguage.Belarusian)
				return Languages.Russian;
			return Languages.English;
		}
	}

	public static string GetString(string key)
	{
		if (_strings == null)
		{
			TextAsset asset = (TextAsset)Resources.Load("Localisation");
			_strings = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text);
		}

		Dictionary<string, string> texts;
		string text;
		if (_strings.TryGetValue(key, out texts) && texts.TryGetValue(Language.ToString(), out text))
			return text;
		return key;
	}
}
