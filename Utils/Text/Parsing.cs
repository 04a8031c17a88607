/*
 * String helpers for casing, SQL quoting, indentation, joining and enum names, plus typed parsing.
 * The Get* methods throw on bad input, while ParseBoolean and ParseInteger fall back to a default.
 * Parse<T> is the common entry point used by configuration; it sends lists, enums and scalar types
 * to the matching Get* method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace Utils.Text
{
    public static class Parsing
    {
        public static string MakeUCFirst(this string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            // Only the first character changes: "abc" becomes "Abc".
            return value.Substring(0, 1).ToUpper() + value.Substring(1, value.Length - 1);
        }

        public static string MakeLCFirst(this string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            return value.Substring(0, 1).ToLower() + value.Substring(1, value.Length - 1);
        }

        public static string SqlSafeValue(this string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            // Doubling single quotes escapes them inside a SQL string literal: it's becomes
            // 'it''s'. Null or empty input comes back unquoted.
            return string.Format("'{0}'", value.Replace("'", "''"));
        }

        public static string SqlSafeObject(this string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            // Bracket-quotes an identifier and doubles closing brackets: a]b becomes [a]]b].
            return string.Format("[{0}]", value.Replace("]", "]]"));
        }

        public static string Indent(this string source, int positions)
        {
            // PadLeft on an empty string gives a run of spaces of the given length.
            string extra = "".PadLeft(positions);
            StringReader sr = new StringReader(source);
            StringBuilder sb = new StringBuilder();
            string line = sr.ReadLine();
            // Every line, the last one included, ends with a newline, and an empty source gives
            // "": "a\nb" indented by 2 becomes "  a" and "  b", each followed by a newline.
            while (line != null)
            {
                sb.Append(extra);
                sb.AppendLine(line);
                line = sr.ReadLine();
            }
            return sb.ToString();
        }

        public static string Append(this string source, string value)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(source);
            sb.Append(value);
            return sb.ToString();
        }

        public static string AppendLine(this string source, string value)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(source);
            sb.AppendLine(value);
            return sb.ToString();
        }

        public static string GetKeywordEnum(this Enum _enum)
        {
            // Drops the first character of the member name, so a member named _Select gives
            // "Select".
            return _enum.ToString().Substring(1);
        }

        public static string GetEnumString(this Enum _enum)
        {
            // Underscores become hyphens, so UTF_8 gives "UTF-8".
            return _enum.ToString().Replace("_", "-");
        }

        public static string Join(this System.Collections.IEnumerable enumerable, string separator)
        {
            StringBuilder sb = new StringBuilder();
            System.Collections.IEnumerator e = enumerable.GetEnumerator();
            while (e.MoveNext())
            {
                sb.Append(e.Current.ToString());
                // A separator follows every item and the last one is cut off below; output no
                // longer than one separator becomes "". So [1,2] with "," gives "1,2", and a
                // single empty item gives "".
                sb.Append(separator);
            }
            string value = sb.ToString();
            if (value.Length <= separator.Length)
                return "";
            return value.Substring(0, value.Length - separator.Length);
        }

        public static bool ParseBoolean(this string stringValue, bool defaultValue)
        {
            // Null, empty and unparsable strings all give defaultValue; ParseInteger below works
            // the same way.
            if (String.IsNullOrEmpty(stringValue))
                return defaultValue;
            bool boolValue;
            if (bool.TryParse(stringValue, out boolValue))
                return boolValue;
            return defaultValue;
        }

        public static int ParseInteger(this string stringValue, int defaultValue)
        {
            if (String.IsNullOrEmpty(stringValue))
                return defaultValue;
            int intValue;
            if (int.TryParse(stringValue, out intValue))
                return intValue;
            return defaultValue;
        }

        public static string ToDTString(this TimeSpan timeSpan)
        {
            // Milliseconds are dropped: 1 day, 2 hours, 3 minutes and 4.5 seconds give "1d 2h 3m
            // 4s".
            return timeSpan.Days + "d " + timeSpan.Hours + "h " + timeSpan.Minutes + "m " + timeSpan.Seconds + "s";
        }


        public static Version FindVersion(this string value)
        {
            Regex regex = new Regex(@"[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+");
            Match match = regex.Match(value);
            if (!match.Success)
                throw new Exception(String.Format("there is no valid version in '{0}'", value));
            return new Version(match.Value);
        }

        public static int GetInt32(this string value)
        {
            int intValue;
            // int.TryParse allows surrounding whitespace and a leading sign, but no thousands
            // separators.
            if (!int.TryParse(value, out intValue))
                throw new Exception(String.Format("The value '{0}' is not an Int32", value));
            return intValue;
        }

        public static char GetChar(this string value)
        {
            char charValue;
            // char.TryParse succeeds only for a string of exactly one character.
            if (!char.TryParse(value, out charValue))
                throw new Exception(String.Format("The value '{0}' is not a Char", value));
            return charValue;
        }

        public static bool GetBoolean(this string value)
        {
            bool boolValue;
            // bool.TryParse accepts True or False in any case.
            if (!bool.TryParse(value, out boolValue))
                throw new Exception(String.Format("The value '{0}' is not a Boolean", value));
            return boolValue;
        }

        public static DateTime GetDateTime(this string value)
        {
            DateTime dateTimeValue;
            // DateTime.TryParse reads the text with the current culture, so the same string can
            // parse differently on other machines.
            if (!DateTime.TryParse(value, out dateTimeValue))
                throw new Exception(String.Format("The value '{0}' is not a DateTime", value));
            return dateTimeValue;
        }

        public static T GetEnum<T>(this string value, T defaultValue)
        {
            List<string> enumNames = new List<string>(Enum.GetNames(typeof(T)));
            // The name must match a member name exactly, case included; numeric strings are
            // rejected even though Enum.Parse would accept them.
            if (!enumNames.Contains(value))
                return defaultValue;
            return (T)Enum.Parse(typeof(T), value);
        }

        public static T GetEnum<T>(this string value)
        {
            List<string> enumNames = new List<string>(Enum.GetNames(typeof(T)));
            if (!enumNames.Contains(value))
                throw new Exception(String.Format("The value '{0}' is not an Enum of type {1}", value, typeof(T)));
            return (T)Enum.Parse(typeof(T), value);
        }

        public static Version GetVersion(this string value)
        {
            return new Version(value);
        }

        public static T Parse<T>(this string value)
        {
            object convertedValue = null;

            if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(List<>))
            {
                // this is not fully recursive, just a simple approach to support List<T>.

                // make an instance of the required list
                Type listItemType = typeof(T).GetGenericArguments().First();
                // This rebuilds the same list type as T.
                Type listType = typeof(T).GetGenericTypeDefinition().MakeGenericType(new Type[] { listItemType });
                convertedValue = Activator.CreateInstance(listType);

                // the value passed in is of a semicolon separated string of values
                string[] parts = value.Split(';');
                // "1; 2;3" as List<int> gives 1, 2 and 3. Items go through GetParsedValue, so list
                // items cannot be enums or lists, and an empty input gives one empty item.
                foreach (string item in parts.Select(e => e.Trim()))  // trim specifically here as people might use a space separator
                {
                    object parsedItem = GetParsedValue(item, listItemType);
                    MethodInfo addMethod = convertedValue.GetType().GetMethod("Add");
                    addMethod.Invoke(convertedValue, new object[] { parsedItem });
                }
            }
            else if (typeof(T).BaseType == typeof(Enum))
            {
                // BaseType being Enum identifies enum types, which GetEnum parses by exact name.
                convertedValue = value.GetEnum<T>();
            }
            else
            {
                convertedValue = GetParsedValue<T>(value);
            }

            return (T)convertedValue;
        }

        private static object GetParsedValue<T>(string value)
        {
            return GetParsedValue(value, typeof(T));
        }

        private static object GetParsedValue(string value, Type type)
        {
            object parsedValue = null;

            // Dispatch is by the type's short name, so only Int32, DateTime, Boolean, Char, String
            // and Version parse; anything else, nullable types included, throws.
            switch (type.Name)
            {
                case "Int32":
                    parsedValue = value.GetInt32();
                    break;
                case "DateTime":
                    parsedValue = value.GetDateTime();
                    break;
                case "Boolean":
                    parsedValue = value.GetBoolean();
                    break;
                case "Char":
                    parsedValue = value.GetChar();
                    break;
                case "String":
                    parsedValue = value; // same as T as its a string
                    break;
                case "Version":
                    parsedValue = value.GetVersion();
                    break;
                default:
                    throw new Exception("unknown type: " + type.Name);
            }
            return parsedValue;
        }

        public static T Parse<T>(this string value, T defaultValue)
        {
            // Only null or empty text gives defaultValue; text that fails to parse still throws.
            if (String.IsNullOrEmpty(value))
                return defaultValue;
            return Parse<T>(value);
        }
    }
}
