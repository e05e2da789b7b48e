/*
 * Loads one language's strings from a tab-separated text file into a static table that GetText
 * reads by row index. InitLanguage, called from Awake, first picks currentLanguage, from the
 * system or a forced debug locale with English as fallback. It then reads the file, taking the
 * column that matches that language. The explicit SetLanguage overload switches language and
 * reloads the table.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class LanguageHandler : MonoBehaviour
{
	/// <summary>
	/// When true, SetLanguage uses debugLocale and skips the supported-language fallback.
	/// </summary>
	[NonSerialized]
	public static bool forceLocale;

	/// <summary>
	/// Also acts as the logging switch: any value other than Afrikaans turns on the trace prints.
	/// </summary>
	[NonSerialized]
	public static SystemLanguage debugLocale;

	[NonSerialized]
	public static bool debugLocaleVerbose;

	[NonSerialized]
	public static bool debugLanguage;
	
	[NonSerialized]
	public static SystemLanguage currentLanguage;
	
	/// <summary>
	/// Filled by ReadLanguageFile, and must be loaded before GetText is called.
	/// </summary>
	[NonSerialized]
	public static string[] languageText;
	
	public LanguageHandler()
	{
	}

	public static string GetText(int stringID)
	{
		string text;
		// An out-of-range ID returns "!!" instead of throwing. IDs past the last row read but
		// below 450 return null.
		if (stringID < 0 || stringID >= LanguageHandler.languageText.Length)
		{
			text = "!!";
		}
		else
		{
			if (LanguageHandler.debugLanguage)
			{
				MonoBehaviour.print("LanguageHandler: Received request for " + LanguageHandler.currentLanguage + " ID #" + stringID);
			}
			text = LanguageHandler.languageText[stringID];
		}
		return text;
	}

	public virtual void Awake()
	{
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			MonoBehaviour.print("LanguageHandler.Awake()");
		}
		LanguageHandler.InitLanguage();
	}

	public static void InitLanguage()
	{
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			MonoBehaviour.print("LanguageHandler.InitLanguage()");
		}
		// Order matters: ReadLanguageFile chooses its column from currentLanguage, so the language
		// must be set first.
		LanguageHandler.SetLanguage();
		LanguageHandler.ReadLanguageFile();
	}

	public static void SetLanguage()
	{
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			MonoBehaviour.print("LanguageHandler.SetLanguage()");
		}
		if (!LanguageHandler.forceLocale)
		{
			LanguageHandler.currentLanguage = Application.systemLanguage;
		}
		else
		{
			LanguageHandler.currentLanguage = LanguageHandler.debugLocale;
		}
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			MonoBehaviour.print("LanguageHandler.currentLanguage = " + LanguageHandler.currentLanguage);
		}
		// A forced locale is kept even if unsupported, and ReadLanguageFile then reads column 0.
		if (LanguageHandler.forceLocale)
		{
			return;
		}
		// Tests Application.systemLanguage against the eight languages that have columns, and
		// falls back to English for any other.
		if (Application.systemLanguage != SystemLanguage.English && Application.systemLanguage != SystemLanguage.French && Application.systemLanguage != SystemLanguage.Italian && Application.systemLanguage != SystemLanguage.German && Application.systemLanguage != SystemLanguage.Spanish && Application.systemLanguage != SystemLanguage.Japanese && Application.systemLanguage != SystemLanguage.Chinese && Application.systemLanguage != SystemLanguage.Korean)
		{
			LanguageHandler.currentLanguage = SystemLanguage.English;
			if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
			{
				MonoBehaviour.print("LanguageHandler.SetLanguage() - Failed Language qualification, fallback set to English");
			}
		}
	}

	/// <summary>
	/// Skips the fallback check, so an unsupported language reads column 0.
	/// </summary>
	public static void SetLanguage(SystemLanguage newLanguage)
	{
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			MonoBehaviour.print("LanguageHandler.SetLanguage( explicit )");
		}
		LanguageHandler.currentLanguage = newLanguage;
		LanguageHandler.ReadLanguageFile();
	}

	public static void ReadLanguageFile()
	{
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			MonoBehaviour.print("LanguageHandler.ReadLanguageFile()");
		}
		// The table holds at most 450 rows; a longer file overflows the array and throws, the file
		// closed all the same.
		LanguageHandler.languageText = new string[450];
		using StreamReader reader = new StreamReader("Assets/LanguageText.txt");
		string line = null;
		string[] fields = null;
		int row = 0;
		// The first line is read and discarded as a header. With a header plus three rows, the
		// rows fill languageText[0] to [2].
		line = reader.ReadLine();
		int column = 0;
		// Column order is English 0, French 1, Italian 2, German 3, Spanish 4, Korean 5, Japanese
		// 6, Chinese 7; any other language stays at 0.
		if (LanguageHandler.currentLanguage == SystemLanguage.French)
		{
			column = 1;
		}
		if (LanguageHandler.currentLanguage == SystemLanguage.Italian)
		{
			column = 2;
		}
		if (LanguageHandler.currentLanguage == SystemLanguage.German)
		{
			column = 3;
		}
		if (LanguageHandler.currentLanguage == SystemLanguage.Spanish)
		{
			column = 4;
		}
		if (LanguageHandler.currentLanguage == SystemLanguage.Korean)
		{
			column = 5;
		}
		if (LanguageHandler.currentLanguage == SystemLanguage.Japanese)
		{
			column = 6;
		}
		if (LanguageHandler.currentLanguage == SystemLanguage.Chinese)
		{
			column = 7;
		}
		while (line != null)
		{
			line = reader.ReadLine();
			if (line == null)
			{
				break;
			}
			fields = line.Split(new char[] { "\t"[0] });
			if (LanguageHandler.debugLocaleVerbose)
			{
				MonoBehaviour.print("LanguageHandler.ReadLanguageFile(). Row#" + row + ": " + line + " (Length " + fields.Length + ")");
			}
			// A row with too few tab fields for this language gets "..".
			if (column < fields.Length)
			{
				LanguageHandler.languageText[row] = fields[column];
			}
			else
			{
				LanguageHandler.languageText[row] = "..";
			}
			if (LanguageHandler.debugLocaleVerbose)
			{
				MonoBehaviour.print("LanguageHandler.ReadLanguageFile() Extracted word " + LanguageHandler.languageText[row] + " into languageText[" + row + "]");
			}
			row++;
		}
		if (LanguageHandler.debugLocale != SystemLanguage.Afrikaans)
		{
			// Prints the array size, always 450, not the number of rows read.
			MonoBehaviour.print("LanguageHandler.ReadLanguageFile() - Total languageText length = " + LanguageHandler.languageText.Length);
		}
		reader.Close();
		GC.Collect();
	}
}
