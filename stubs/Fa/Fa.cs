// A plain stand-in for the Persian text plug-in (Fa.faConvert), not the real plug-in: it writes
// Persian text in the form that Unity's left-to-right Text shows correctly. Each Arabic-script
// letter takes its contextual presentation form (isolated, final, initial or medial, by whether
// its neighbours join; lam followed by alef becomes the ligature), and each line is reversed, with
// runs of digits and Latin letters kept in their own order. Text with no Arabic-script letter
// comes back as it was.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Collections
{
    public static class Fa
    {
        const char Lam = '\u0644';
        const char Tatweel = '\u0640';

        // Presentation forms from Unicode's Arabic Presentation Forms-B (FE70-FEFF) and, for the
        // Persian letters, Forms-A (FB50-FDFF): isolated, final, initial, medial. A letter without
        // initial and medial forms joins only to the letter before it.
        static readonly Dictionary<char, string> Forms = new Dictionary<char, string>
        {
            { '\u0621', "\uFE80" },                     // hamza, joins neither side
            { '\u0622', "\uFE81\uFE82" },               // alef with madda
            { '\u0623', "\uFE83\uFE84" },               // alef with hamza above
            { '\u0624', "\uFE85\uFE86" },               // waw with hamza
            { '\u0625', "\uFE87\uFE88" },               // alef with hamza below
            { '\u0626', "\uFE89\uFE8A\uFE8B\uFE8C" },   // yeh with hamza
            { '\u0627', "\uFE8D\uFE8E" },               // alef
            { '\u0628', "\uFE8F\uFE90\uFE91\uFE92" },   // beh
            { '\u0629', "\uFE93\uFE94" },               // teh marbuta
            { '\u062A', "\uFE95\uFE96\uFE97\uFE98" },   // teh
            { '\u062B', "\uFE99\uFE9A\uFE9B\uFE9C" },   // theh
            { '\u062C', "\uFE9D\uFE9E\uFE9F\uFEA0" },   // jeem
            { '\u062D', "\uFEA1\uFEA2\uFEA3\uFEA4" },   // hah
            { '\u062E', "\uFEA5\uFEA6\uFEA7\uFEA8" },   // khah
            { '\u062F', "\uFEA9\uFEAA" },               // dal
            { '\u0630', "\uFEAB\uFEAC" },               // thal
            { '\u0631', "\uFEAD\uFEAE" },               // reh
            { '\u0632', "\uFEAF\uFEB0" },               // zain
            { '\u0633', "\uFEB1\uFEB2\uFEB3\uFEB4" },   // seen
            { '\u0634', "\uFEB5\uFEB6\uFEB7\uFEB8" },   // sheen
            { '\u0635', "\uFEB9\uFEBA\uFEBB\uFEBC" },   // sad
            { '\u0636', "\uFEBD\uFEBE\uFEBF\uFEC0" },   // dad
            { '\u0637', "\uFEC1\uFEC2\uFEC3\uFEC4" },   // tah
            { '\u0638', "\uFEC5\uFEC6\uFEC7\uFEC8" },   // zah
            { '\u0639', "\uFEC9\uFECA\uFECB\uFECC" },   // ain
            { '\u063A', "\uFECD\uFECE\uFECF\uFED0" },   // ghain
            { '\u0641', "\uFED1\uFED2\uFED3\uFED4" },   // feh
            { '\u0642', "\uFED5\uFED6\uFED7\uFED8" },   // qaf
            { '\u0643', "\uFED9\uFEDA\uFEDB\uFEDC" },   // kaf
            { '\u0644', "\uFEDD\uFEDE\uFEDF\uFEE0" },   // lam
            { '\u0645', "\uFEE1\uFEE2\uFEE3\uFEE4" },   // meem
            { '\u0646', "\uFEE5\uFEE6\uFEE7\uFEE8" },   // noon
            { '\u0647', "\uFEE9\uFEEA\uFEEB\uFEEC" },   // heh
            { '\u0648', "\uFEED\uFEEE" },               // waw
            { '\u0649', "\uFEEF\uFEF0\uFBE8\uFBE9" },   // alef maksura
            { '\u064A', "\uFEF1\uFEF2\uFEF3\uFEF4" },   // yeh
            { '\u067E', "\uFB56\uFB57\uFB58\uFB59" },   // peh
            { '\u0686', "\uFB7A\uFB7B\uFB7C\uFB7D" },   // tcheh
            { '\u0698', "\uFB8A\uFB8B" },               // jeh
            { '\u06A9', "\uFB8E\uFB8F\uFB90\uFB91" },   // keheh
            { '\u06AF', "\uFB92\uFB93\uFB94\uFB95" },   // gaf
            { '\u06CC', "\uFBFC\uFBFD\uFBFE\uFBFF" },   // farsi yeh
        };

        // Lam followed by each alef: the ligature's isolated and final forms.
        static readonly Dictionary<char, string> LamAlef = new Dictionary<char, string>
        {
            { '\u0622', "\uFEF5\uFEF6" },
            { '\u0623', "\uFEF7\uFEF8" },
            { '\u0625', "\uFEF9\uFEFA" },
            { '\u0627', "\uFEFB\uFEFC" },
        };

        public static string faConvert(string text)
        {
            bool arabic = false;
            foreach (char c in text) if (IsArabicLetter(c)) arabic = true;
            if (!arabic) return text;

            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = Reorder(Shape(lines[i]));
            return string.Join("\n", lines);
        }

        static string Shape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!Forms.ContainsKey(c)) { sb.Append(c); continue; }
                int prev = Neighbour(s, i, -1);
                bool joinsPrev = prev >= 0 && JoinsNext(s[prev]);
                if (c == Lam && i + 1 < s.Length && LamAlef.ContainsKey(s[i + 1]))
                {
                    sb.Append(LamAlef[s[i + 1]][joinsPrev ? 1 : 0]);
                    i++;
                    continue;
                }
                int next = Neighbour(s, i, 1);
                bool joinsNext = JoinsNext(c) && next >= 0 && JoinsPrevious(s[next]);
                string f = Forms[c];
                if (joinsPrev && joinsNext) sb.Append(f[3]);
                else if (joinsNext) sb.Append(f[2]);
                else if (joinsPrev) sb.Append(f[1]);
                else sb.Append(f[0]);
            }
            return sb.ToString();
        }

        // The nearest character before (step -1) or after (step 1), skipping combining marks.
        static int Neighbour(string s, int i, int step)
        {
            for (int j = i + step; j >= 0 && j < s.Length; j += step)
                if (!IsMark(s[j])) return j;
            return -1;
        }

        static bool JoinsNext(char c)
        {
            return c == Tatweel || (Forms.ContainsKey(c) && Forms[c].Length == 4);
        }

        static bool JoinsPrevious(char c)
        {
            return c == Tatweel || (Forms.ContainsKey(c) && Forms[c].Length >= 2);
        }

        // Lays the shaped line out left to right: the line reversed, while each run of Latin letters
        // and digits keeps its order. Digits after Latin text belong to it; marks stay after their
        // letter; brackets outside the kept runs are mirrored.
        static string Reorder(string s)
        {
            List<string> clusters = new List<string>();
            List<char> kinds = new List<char>();
            char strong = 'R';
            for (int i = 0; i < s.Length; i++)
            {
                if (IsMark(s[i]) && clusters.Count > 0) { clusters[clusters.Count - 1] += s[i]; continue; }
                char kind = Kind(s[i]);
                if (kind == 'D' && strong == 'L') kind = 'L';
                if (kind == 'L' || kind == 'R') strong = kind;
                clusters.Add(s[i].ToString());
                kinds.Add(kind);
            }

            // A single separator between digits, and neutrals between Latin runs, join the run.
            for (int i = 1; i + 1 < kinds.Count; i++)
                if (kinds[i] == 'N' && kinds[i - 1] == 'D' && kinds[i + 1] == 'D' && ",.:/".Contains(clusters[i])) kinds[i] = 'D';
            for (int i = 0; i < kinds.Count; i++)
            {
                if (kinds[i] != 'N') continue;
                int end = i;
                while (end < kinds.Count && kinds[end] == 'N') end++;
                if (i > 0 && end < kinds.Count && kinds[i - 1] == 'L' && kinds[end] == 'L')
                    for (int j = i; j < end; j++) kinds[j] = 'L';
                i = end - 1;
            }

            StringBuilder sb = new StringBuilder();
            int k = clusters.Count - 1;
            while (k >= 0)
            {
                if (kinds[k] == 'L' || kinds[k] == 'D')
                {
                    int start = k;
                    while (start > 0 && (kinds[start - 1] == 'L' || kinds[start - 1] == 'D')) start--;
                    for (int j = start; j <= k; j++) sb.Append(clusters[j]);
                    k = start - 1;
                }
                else
                {
                    sb.Append(Mirror(clusters[k]));
                    k--;
                }
            }
            return sb.ToString();
        }

        static char Kind(char c)
        {
            if ((c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669') || (c >= '\u06F0' && c <= '\u06F9')) return 'D';
            if (IsArabicLetter(c) || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF')) return char.IsLetter(c) ? 'R' : 'N';
            return char.IsLetter(c) ? 'L' : 'N';
        }

        static bool IsArabicLetter(char c)
        {
            return c >= '\u0600' && c <= '\u06FF' && char.IsLetter(c);
        }

        static bool IsMark(char c)
        {
            return CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark;
        }

        static string Mirror(string cluster)
        {
            switch (cluster)
            {
                case "(": return ")";
                case ")": return "(";
                case "[": return "]";
                case "]": return "[";
                case "{": return "}";
                case "}": return "{";
                case "<": return ">";
                case ">": return "<";
                case "«": return "»";
                case "»": return "«";
                default: return cluster;
            }
        }
    }
}
