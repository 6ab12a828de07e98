/*
 * Reads the file once, in the constructor, into a dictionary whose keys ignore case. A key that
 * appears again overwrites the earlier value. An IOException, such as a missing file, leaves the
 * dictionary empty, and other exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RalvaLio
{
    //====================================================================================
    // Settings: reads a plain "Key = Value" file (keys may hold spaces). A missing file
    // or key gives an empty string (GetString) or false (GetBool).
    //====================================================================================
    public class Settings
    {
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Settings(string path)
        {
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    // Splitting at the first '=' lets values hold '=': "Db Path = a=b" gives key
                    // "Db Path" with value "a=b". A line starting with '=' or without any '=' is
                    // skipped.
                    if (split > 0 && !line.TrimStart().StartsWith("#"))
                    {
                        m_Values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        public string GetString(string key)
        {
            string value;
            return m_Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public bool GetBool(string key)
        {
            bool value;
            // bool.TryParse accepts only "true" or "false" in any case, so "1" or "yes" gives
            // false.
            return bool.TryParse(GetString(key), out value) && value;
        }
    }
}
