using System.Collections.Generic;
using System.Security.Cryptography;

namespace Bratevan
{
    public static class Misc
    {
        public static string[] SplitString(string input, char marker)
        {
            List<string> spam = new();
            string input2 = "";
            foreach (char c in input)
            {
                if (c == marker)
                {
                    spam.Add(input2);
                    input2 = "";
                    continue;
                }
                input2 += c;
            }
            //Always add last "circuited" Input.
            spam.Add(input2);

            return spam.ToArray();
        }
    }
}
