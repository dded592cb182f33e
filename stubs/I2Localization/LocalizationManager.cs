// Stand-in for I2 Localization's LocalizationManager (I2.Loc): translates terms from the term
// table the game ships as Data/Localization.csv (lines "Term,Text"); an unknown term comes back
// unchanged.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        public static string GetTranslation(string Term)
        {
            if (terms == null)
            {
                terms = new Dictionary<string, string>();
                var path = Path.Combine(AppContext.BaseDirectory, "Data", "Localization.csv");
                if (File.Exists(path))
                {
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int comma = line.IndexOf(',');
                        if (comma > 0) terms[line.Substring(0, comma)] = line.Substring(comma + 1);
                    }
                }
            }
            string text;
            return Term != null && terms.TryGetValue(Term, out text) ? text : Term;
        }
    }
}
