// Small working replacement for ArabicSupport's ArabicFixer: shapes Arabic letters into their
// presentation forms (Unicode Arabic Presentation Forms-B) and orders the text for left-to-right drawing.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letters U+0621..U+063A and U+0641..U+064A: how many forms each has (1 none, 2 isolated and
        // final, 4 isolated, final, initial and medial), in the order of the presentation forms block.
        const string FormCounts = "12222424244444222244444444" + "4444444224";
        static readonly Dictionary<char, (char isolated, int forms)> letters = new Dictionary<char, (char, int)>();

        static ArabicFixer()
        {
            char form = '\uFE80';
            string codes = new string(Enumerable.Range(0x621, 26).Concat(Enumerable.Range(0x641, 10)).Select(c => (char)c).ToArray());
            for (int i = 0; i < codes.Length; i++)
            {
                letters[codes[i]] = (form, FormCounts[i] - '0');
                form += (char)(FormCounts[i] - '0');
            }
        }

        static bool IsTashkeel(char c) => c >= '\u064B' && c <= '\u0652';

        static bool JoinsNext(char c) => c == '\u0640' || letters.TryGetValue(c, out var l) && l.forms == 4;

        static bool Joins(char c) => c == '\u0640' || letters.TryGetValue(c, out var l) && l.forms > 1;

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            string plain = showTashkeel ? text : new string(text.Where(c => !IsTashkeel(c)).ToArray());
            List<char> shaped = new List<char>();
            char previous = ' ';
            for (int i = 0; i < plain.Length; i++)
            {
                char c = plain[i];
                if (IsTashkeel(c))
                {
                    shaped.Add(c);
                    continue;
                }
                char next = plain.Skip(i + 1).FirstOrDefault(n => !IsTashkeel(n));
                bool afterJoiner = JoinsNext(previous);
                if (c == '\u0644' && "\u0622\u0623\u0625\u0627".IndexOf(next) >= 0)
                {
                    // Lam with alef is one ligature, isolated or final.
                    char ligature = "\uFEF5\uFEF7\uFEF9\uFEFB"["\u0622\u0623\u0625\u0627".IndexOf(next)];
                    shaped.Add(afterJoiner ? (char)(ligature + 1) : ligature);
                    i = plain.IndexOf(next, i + 1);
                    previous = next;
                    continue;
                }
                if (letters.TryGetValue(c, out var letter) && letter.forms > 1)
                {
                    bool beforeJoiner = letter.forms == 4 && Joins(next);
                    int offset = afterJoiner ? (beforeJoiner ? 3 : 1) : (beforeJoiner ? 2 : 0);
                    shaped.Add((char)(letter.isolated + offset));
                }
                else
                    shaped.Add(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x660) : c);
                previous = c;
            }
            shaped.Reverse();
            return new string(shaped.ToArray());
        }
    }
}
