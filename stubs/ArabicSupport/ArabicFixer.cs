// Replacement for the ArabicSupport plug-in: shapes Arabic letters into their joined forms and
// orders the line for display. Filled by issue 3.
using System;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers) { throw new NotImplementedException("issue 3"); }
    }
}
