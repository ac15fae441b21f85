/*
 * Keeps the interface texts in two static dictionaries: the English set, loaded once when the
 * class is first used, and the current set, which starts as that same dictionary. SetLanguage
 * swaps the current set for the one in another embedded resource. GetString looks a member name up
 * in the current set, then in English, and otherwise falls back to the name itself. The state is
 * shared by the whole application domain.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// Texts of the user interface, one "Member=Text" line per MLExpression member in the file
    /// Language\&lt;language&gt;.txt shipped in this library. A language without its own file, and a
    /// member missing from it, read the English text.
    /// </summary>
    public static class LanguageManager
    {
        private const string DefaultLanguage = "en";
        private static Dictionary<string, string> texts = Load(DefaultLanguage);
        private static Dictionary<string, string> defaultTexts = texts;

        public static void SetLanguage(string language)
        {
            // Example: "DE" loads the resource Language.de.txt. Null or empty means "en", and a
            // missing resource keeps the English set.
            texts = Load(string.IsNullOrEmpty(language) ? DefaultLanguage : language.ToLowerInvariant()) ?? defaultTexts;
        }

        public static string GetString(MLExpression expression)
        {
            string key = expression.ToString();
            string text;
            if (texts.TryGetValue(key, out text) || defaultTexts.TryGetValue(key, out text))
            {
                return text;
            }
            // A member found in neither set shows as its own name, so a missing text is visible
            // but never fails.
            return key;
        }

        private static Dictionary<string, string> Load(string language)
        {
            using (Stream stream = typeof(LanguageManager).Assembly.GetManifestResourceStream(string.Format("Language.{0}.txt", language)))
            {
                if (stream == null)
                {
                    return null;
                }
                var result = new Dictionary<string, string>();
                using (var reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int separator = line.IndexOf('=');
                        // Splits at the first '=', so texts may hold '='. Lines without one or
                        // starting with it are skipped, and a repeated member keeps its last line.
                        if (separator > 0)
                        {
                            // The two characters \n become a real line break: "Hint=A\nB" gives A,
                            // a break, then B.
                            result[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", Environment.NewLine);
                        }
                    }
                }
                return result;
            }
        }
    }
}
