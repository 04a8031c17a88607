/*
 * Tests for a string key regardless of case by lower-casing every key and the probe, then scanning
 * the keys one by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utils.Text
{
    public static class CollectionExtensions
    {
        public static bool ContainsKeyCi<T>(this Dictionary<string, T> dictionary, string key)
        {
            return dictionary.Keys.Any(k => k.ToLower() == key.ToLower());
        }
    }
}
