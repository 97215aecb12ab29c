namespace Telvimex.LC120.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Provides services useful for dealing with plate rows representation as string of letters.
    /// </summary>
    public static class PlateRowLetters
    {
        /// <summary>Calculating rules are base 26.</summary>
        private static char[] base26Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

        /// <summary>
        /// Gets the available row letters. Letters would be ordered alphabetically.
        /// </summary>
        public static IList<char> RowLetters
        {
            get
            {
                // A new list is returned on every call, so callers cannot alter the shared
                // alphabet.
                return new List<char>(base26Chars);
            }
        }

        /// <summary>
        /// Gets the count of available row letters.
        /// </summary>
        public static int Count
        {
            get
            {
                return base26Chars.Length;
            }
        }

        /// <summary>
        /// Gets the row index for given letters.
        /// </summary>
        /// <param name="letters">The letters to decipher index of.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Value of <paramref name="letters"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.FormatException">
        /// Value of <paramref name="letters"/> is not in compliance with format corresponding to given base.
        /// </exception>
        /// <returns>The zero based index of row defined by letter.</returns>
        public static int LettersToRowIndex(string letters)
        {
            if (letters == null)
            {
                throw new ArgumentNullException("letters", "Argument can not be null.");
            }

            // Lower-case letters are accepted.
            letters = letters.ToUpper(CultureInfo.InvariantCulture);

            int numDigits = letters.Length;
            int i = 0;
            int retval = 0;

            // Letters work like spreadsheet column names, with no zero digit. This loop first adds
            // the count of all shorter labels; for two letters it adds 26.
            while ((numDigits = numDigits - 1) > 0)
            {
                int multiplier = 1;
                for (int j = 0; j < numDigits; j++)
                {
                    multiplier *= Count;
                }

                retval += multiplier;
            }

            // Each letter is weighted by a power of 26, starting from the rightmost. Thus "AA" =
            // 26 + 0 = 26, "AB" = 27, and "BA" = 26 + 26 = 52.
            for (i = 0; i < letters.Length; i++)
            {
                int indexInRowLetters = RowLetters.IndexOf(letters[letters.Length - i - 1]);

                if (indexInRowLetters == -1)
                {
                    throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Invalid character '{0}' at position.", letters[letters.Length - i - 1]));
                }

                int j = 0;
                while (j < i)
                {
                    indexInRowLetters *= Count;
                    j++;
                }

                retval += indexInRowLetters;
            }

            return retval;
        }

        /// <summary>
        /// Gets the letters for row index.
        /// </summary>
        /// <param name="rowIndex">The zero based index of row.</param>
        /// <returns>Letters defining row passed as index.</returns>
        /// <exception cref="System.ArgumentException">Argument <paramref name="rowIndex"/> is negative.</exception>
        public static string RowIndexToLetters(int rowIndex)
        {
            if (rowIndex < 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Row index must be a positive integer."), "rowIndex");
            }

            string letters = null;
            do
            {
                // Subtracting one after each division gives the same no-zero scheme. Index 25
                // yields "Z", 26 yields "AA", and 701 yields "ZZ".
                letters = base26Chars[rowIndex % Count] + letters;
            }
            while ((rowIndex = (rowIndex / Count) - 1) != -1);

            return letters;
        }
    }
}
