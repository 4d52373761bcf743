using System;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers
{
    public static class StringHelpers
    {
        private static readonly char[] NewLine = Environment.NewLine.ToCharArray();

        /// <summary>
        /// Count the number of lines of a string, a line is limited by a number of characters
        /// </summary>
        /// <param name="text">string</param>
        /// <param name="lengthLineLimit">number of characters in a line</param>
        /// <returns></returns>
        public static int CountLinesNumberLimitedByLength(string text, int? lengthLineLimit)
        {
            if (text == null) return 0;
            var lines = text.Split(NewLine);

            return lengthLineLimit.HasValue
                ? lines.Sum(t => CountNumberOfLines(t, lengthLineLimit.Value))
                : lines.Length;
        }

        /// <summary>
        /// Count the number of lines of a string, a line is limited by a number of characters
        /// </summary>
        /// <param name="text">string</param>
        /// <param name="lengthLineLimit">number of characters in a line</param>
        /// <returns></returns>
        public static int CountNumberOfLines(string text, int lengthLineLimit)
        {
            var num = 0;
            var maxChar = text.Length; // number of char in a line

            while (maxChar > 0)
            {
                maxChar -= lengthLineLimit;
                num++;
            }

            return num == 0 ? 1 : num;
        }

        /// <summary>
        /// Count the number of characters of a text, never exeed the limit length of chars in a line
        /// </summary>
        /// <param name="text"></param>
        /// <param name="lengthLineLimit"></param>
        /// <returns></returns>
        public static int CountCharLimitedByLength(string text, int lengthLineLimit)
        {
            var maxChar = 0;
            var totalNumber = 0; // number of char 

            var lines = text.Split(NewLine);

            int i;
            for (i = 0; i < lines.Length - 1; ++i)
            {
                maxChar += CountNumberOfLines(lines[i], lengthLineLimit);
            }

            totalNumber = maxChar * lengthLineLimit;

            var compute = CountNumberOfLines(lines[^1], lengthLineLimit); // number of lines of last line

            if (compute > 1) // number of lines of last line exceed the limit length
            {
                totalNumber += lines[i].Length % lengthLineLimit == 0 && lines[i].Length > 0
                    ? compute * lengthLineLimit
                    : (compute - 1) * lengthLineLimit + lines[i].Length % lengthLineLimit;
            }
            else
            {
                totalNumber += lines[^1].Length;
            }

            return totalNumber;
        }
    }
}
