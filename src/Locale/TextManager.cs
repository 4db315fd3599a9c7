/*
 * Looks up localized text by TextDef id. The first GetText_S call loads the whole table into a
 * static dictionary, and every later call reuses it. The two instance methods are shortcuts for
 * the confirm and cancel ids.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Locale
{
    /// <summary>
    /// Reads the text table resource: one text a line, its id, a tab, then the text.
    /// </summary>
    public class TextManager
    {
        private const string TextTablePath = "Text/TextTable";
        private static Dictionary<int, string> ms_texts;

        public static string GetText_S(TextDef id)
        {
            if (ms_texts == null)
            {
                ms_texts = new Dictionary<int, string>();
                foreach (string line in Resources.Load<TextAsset>(TextTablePath).text.Split('\n'))
                {
                    // Splits at the first tab only, so a tab inside the text is kept. A line
                    // without a tab, such as a blank last line, is skipped. For example,
                    // "100007\tOK\r" gives 100007 → "OK".
                    string[] pair = line.TrimEnd('\r').Split(new[] { '\t' }, 2);
                    if (pair.Length == 2)
                    {
                        // When an id appears twice, its last line wins.
                        ms_texts[int.Parse(pair[0])] = pair[1];
                    }
                }
            }
            string text;
            // An id that is missing from the table gives an empty string.
            return ms_texts.TryGetValue((int)id, out text) ? text : string.Empty;
        }

        public string GetTextConfirm()
        {
            return GetText_S(TextDef.Common_Confirm);
        }

        public string GetTextCancel()
        {
            return GetText_S(TextDef.Common_Cancel);
        }
    }
}
