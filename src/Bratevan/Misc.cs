/*
 * Splits a string at every marker character and keeps empty pieces. For example, "a,,b" on ','
 * gives "a", "", "b", and an empty input gives one empty string.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Bratevan
{
    public static class Misc
    {
        public static string[] SplitString(string input, char marker)
        {
            List<string> parts = new();
            string part = "";
            foreach (char c in input)
            {
                if (c == marker)
                {
                    parts.Add(part);
                    part = "";
                    continue;
                }
                part += c;
            }
            //Always add last "circuited" Input.
            parts.Add(part);

            return parts.ToArray();
        }
    }
}
