// Stand-in for the localisation plug-in (Language, LanguageCode, LocalizationSettings); not the plug-in: strings are
// read from Resources/Languages/<CODE>.txt next to the program, one "Sheet.KEY=value" per line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public enum LanguageCode
{
	EN,
	DE,
	FR,
	IT,
	ES,
	PT
}

public static class Language
{
	private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
	private static bool loaded;
	private static LanguageCode current;

	public static LanguageCode CurrentLanguage()
	{
		Load();
		return current;
	}

	public static void SwitchLanguage(LanguageCode code)
	{
		current = code;
		loaded = true;
		strings.Clear();
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", code + ".txt");
		if (!File.Exists(file))
		{
			return;
		}
		foreach (string line in File.ReadAllLines(file))
		{
			int split = line.IndexOf('=');
			if (split > 0 && !line.StartsWith("#"))
			{
				strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
			}
		}
	}

	public static string Get(string key, string sheetTitle)
	{
		Load();
		string value;
		return strings.TryGetValue(sheetTitle + "." + key, out value) ? value : "{missing_" + key + "}";
	}

	// The first use starts in the device language when the game has it, else in English.
	private static void Load()
	{
		if (!loaded)
		{
			SwitchLanguage(LocalizationSettings.GetLanguageEnum(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName));
		}
	}
}

public class LocalizationSettings
{
	public static LanguageCode GetLanguageEnum(string langCode)
	{
		LanguageCode code;
		return Enum.TryParse(langCode, true, out code) && Enum.IsDefined(typeof(LanguageCode), code) ? code : LanguageCode.EN;
	}
}
