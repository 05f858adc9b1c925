// Replacement for the ArabicSupport plug-in: shapes Arabic letters into their joined presentation
// forms (lam-alef ligatures included) and orders each line for a left-to-right display.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        /// <summary>Letter to (first presentation form, forms): 1 never joins, 2 joins only the letter before, 4 joins both sides.</summary>
        static readonly Dictionary<char, (int Form, int Forms)> Letters = new Dictionary<char, (int, int)>();
        const char Lam = '\u0644', Tatweel = '\u0640';

        static ArabicFixer()
        {
            // Hamza to ghain, then feh to yeh: their forms follow one another from U+FE80.
            int form = 0xFE80;
            Add('\u0621', "NRRRRDRDRDDDDDRRRRDDDDDDDD", ref form);
            Add('\u0641', "DDDDDDDRRD", ref form);
            // Peh, tcheh, jeh, keheh, gaf, farsi yeh.
            foreach (var (c, f, n) in new[] { ('\u067E', 0xFB56, 4), ('\u0686', 0xFB7A, 4), ('\u0698', 0xFB8A, 2),
                ('\u06A9', 0xFB8E, 4), ('\u06AF', 0xFB92, 4), ('\u06CC', 0xFBFC, 4) })
                Letters[c] = (f, n);
        }

        static void Add(char first, string kinds, ref int form)
        {
            foreach (char k in kinds)
            {
                int n = k == 'N' ? 1 : k == 'R' ? 2 : 4;
                Letters[first++] = (form, n);
                form += n;
            }
        }

        /// <summary>Ligature of lam with this alef (isolated form; the final form follows it), or 0.</summary>
        static int LamAlef(char c)
        {
            switch (c)
            {
                case '\u0622': return 0xFEF5;
                case '\u0623': return 0xFEF7;
                case '\u0625': return 0xFEF9;
                case '\u0627': return 0xFEFB;
                default: return 0;
            }
        }

        static bool IsMark(char c) { return c >= '\u064B' && c <= '\u0652' || c == '\u0670'; }
        static bool JoinsNext(char c) { return c == Tatweel || Letters.TryGetValue(c, out var l) && l.Forms == 4; }
        static bool Joins(char c) { return c == Tatweel || Letters.TryGetValue(c, out var l) && l.Forms > 1; }
        static bool IsArabic(char c) { return c >= '\u0600' && c <= '\u06FF' && !char.IsDigit(c) || c >= '\uFB50' && c <= '\uFEFC'; }

        /// <summary>
        /// The text shaped and ordered for a left-to-right display, line by line; tashkeel kept or dropped,
        /// digits written as Hindu (Arabic-Indic) digits on request.
        /// </summary>
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = Order(Shape(lines[i], showTashkeel, useHinduNumbers));
            return string.Join("\n", lines);
        }

        /// <summary>Each letter (with the marks on it) in its joined form, in reading order.</summary>
        static List<string> Shape(string line, bool showTashkeel, bool useHinduNumbers)
        {
            var bases = new List<char>();
            var marks = new List<string>();
            foreach (char ch in line)
            {
                char c = useHinduNumbers && ch >= '0' && ch <= '9' ? (char)(ch - '0' + 0x0660) : ch;
                if (IsMark(c) && bases.Count > 0)
                {
                    if (showTashkeel) marks[marks.Count - 1] += c;
                }
                else if (!IsMark(c) || showTashkeel)
                {
                    bases.Add(c);
                    marks.Add(string.Empty);
                }
            }

            var units = new List<string>();
            for (int i = 0; i < bases.Count; i++)
            {
                char c = bases[i];
                bool prev = i > 0 && JoinsNext(bases[i - 1]) && Joins(c);
                int lig = c == Lam && i + 1 < bases.Count ? LamAlef(bases[i + 1]) : 0;
                if (lig != 0)
                {
                    units.Add((char)(lig + (prev ? 1 : 0)) + marks[i] + marks[++i]);
                    continue;
                }
                bool next = i + 1 < bases.Count && JoinsNext(c) && Joins(bases[i + 1]);
                if (Letters.TryGetValue(c, out var l))
                    c = (char)(l.Form + (l.Forms == 1 ? 0 : prev && next ? 3 : next ? 2 : prev ? 1 : 0));
                units.Add(c + marks[i]);
            }
            return units;
        }

        /// <summary>
        /// Display order of a right-to-left line: the line reversed, except that runs of Latin letters and
        /// digits (with the neutrals between them) keep their own order; brackets around reversed text mirror.
        /// </summary>
        static string Order(List<string> units)
        {
            int n = units.Count;
            var ltr = new bool[n];
            for (int i = 0; i < n; i++)
            {
                char c = units[i][0];
                ltr[i] = char.IsLetterOrDigit(c) && (!IsArabic(c) || char.IsDigit(c));
            }
            // A neutral between two left-to-right units belongs to their run.
            for (int i = 0, last = -1; i < n; i++)
            {
                if (IsArabic(units[i][0])) last = -1;
                else if (ltr[i])
                {
                    for (int j = last + 1; last >= 0 && j < i; j++) ltr[j] = true;
                    last = i;
                }
            }

            var sb = new StringBuilder();
            for (int i = n - 1; i >= 0; i--)
            {
                if (ltr[i])
                {
                    int start = i;
                    while (start > 0 && ltr[start - 1]) start--;
                    for (int j = start; j <= i; j++) sb.Append(units[j]);
                    i = start;
                }
                else sb.Append(Mirror(units[i]));
            }
            return sb.ToString();
        }

        static string Mirror(string unit)
        {
            int k = "()[]{}<>".IndexOf(unit[0]);
            return k < 0 ? unit : ")(][}{><"[k] + unit.Substring(1);
        }
    }
}
