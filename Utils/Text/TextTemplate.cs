/*
 * Splits template text once into literal pieces and empty slots for :name or :name: placeholders,
 * remembering which slots each name occupies. A value set through AddValue or the indexer fills
 * every slot of that name, and GetFilledInTemplate joins all pieces. Slots keep their values until
 * ClearTemplate resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace Utils.Text
{
    public class TextTemplate
    {
        private List<string> parts;
        private Dictionary<string, List<int>> placeHolders;

        public static TextTemplate GetFromContent(string content)
        {
            return new TextTemplate(content);
        }

        public static TextTemplate GetFromPath(string path)
        {
            StreamReader sr = new StreamReader(path);
            string content = sr.ReadToEnd();
            sr.Close();
            return GetFromContent(content);
        }

        private TextTemplate(string content)
        {
            parts = new List<string>();
            placeHolders = new Dictionary<string, List<int>>();

            // A placeholder is a colon followed by letters or digits, optionally closed by another
            // colon, and must not follow a colon; the preceding character is part of the match.
            string pattern = @"([^:]|^):[a-zA-Z0-9]+(:)?";
            // ExplicitCapture keeps the unnamed groups out of the Split result, so nonMatches
            // holds only the text between matches.
            string[] nonMatches = Regex.Split(content, pattern, RegexOptions.ExplicitCapture);
            MatchCollection matches = Regex.Matches(content, pattern);
            for (int i = 0; i < matches.Count; i++)
            {
                // Example: "Hello :who:!" matches " :who:", giving values " ", "who" and "", with
                // nonMatches "Hello" and "!"; parts become "Hello ", an empty slot and "!".
                string[] values = matches[i].Value.Split(':');
                // keep the character that appears before the ':' of the name token
                string nonMatch = nonMatches[i] + values[0];
                // strip any extra delimeters appended by mistake
                parts.Add(nonMatch.Replace("::", ":"));
                parts.Add("");  // empty for now - for later replacement
                string tag = values[1];
                if (!placeHolders.ContainsKey(tag))
                    placeHolders[tag] = new List<int>();
                placeHolders[tag].Add(parts.Count - 1);
            }
            parts.Add(nonMatches[nonMatches.Length - 1]);
        }

        public void AddValue(string placeHolder, string value)
        {
            // An unknown placeholder name throws KeyNotFoundException from the dictionary lookup.
            foreach (int index in placeHolders[placeHolder])
                parts[index] = value;
        }

        public void ClearTemplate()
        {
            foreach (List<int> indexList in placeHolders.Values)
                foreach (int index in indexList)
                    parts[index] = "";
        }

        public string GetFilledInTemplate()
        {
            return string.Join("", parts.ToArray());
        }

        public string this[string placeHolder]
        {
            set { AddValue(placeHolder, value); }
        }
    }
}
