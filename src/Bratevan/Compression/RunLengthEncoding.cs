using System.Collections.Generic;
using Torlelix.Data.Storage.Structures;

namespace Bratevan.Compression
{
    /// <summary>
    /// A modified version of the Run-Length-Encoding algorythm, first saying WHAT the value is and then how often it was counted.
    /// </summary>
    public static class RunLengthEncoding
    {
        /// <summary>
        /// Compresses a ushort-array into, to compress streams with large quantities of the same numbers.
        /// </summary>
        /// <param name="data">The data to encode in RLE</param>
        /// <returns>An RLE-Encoded stream of data</returns>
        public static ushort[] Encode(ushort[] data)
        {
            List<ushort> list = new();

            //Set current to first value, and tally to one
            ushort current = data[0];
            ushort tally = 1;

            for (int i = 1; i < data.Length; i++)
            {
                //If currently tallying value matches next input value and the tally has room, increase tally
                if (data[i] == current && tally < ushort.MaxValue)
                {
                    tally++;
                }
                else
                {
                    //Else add what was tallied as well as the tally to the list.
                    list.Add(current);
                    list.Add(tally);

                    //Update the current value
                    current = data[i];

                    //Set tally back to one
                    tally = 1;
                }
            }

            //Add leftovers at the end of the loop to the return list.
            list.Add(current);
            list.Add(tally);

            return list.ToArray();
        }

        /// <summary>
        /// Decodes a ushort-array compressed by RLE
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static ushort[] Decode(ushort[] data)
        {
            List<ushort> list = new();
            //i is the position in data array, +2 because it's "value" and "occurences"
            for (int i = 0; i < data.Length; i += 2)
            {
                //Value is the block type that needs to be added to the return list (len: ocur.) amt. of times.
                ushort value = data[i];

                //Occur is the amount of value to be added before jumping to next "value". Always follows right after the "value" itself, hence the i + 1 index qualifier.
                ushort occur = data[i + 1];

                //Add the value paried with the amount of times this value is supposed to occur.
                for (int c = 0; c < occur; c++)
                {
                    list.Add(value);
                }
            }
            return list.ToArray();
        }
    }


}
