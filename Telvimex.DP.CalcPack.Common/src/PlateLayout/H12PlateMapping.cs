/*
 * Converts 96-well plate positions between text such as "B02" and a 1-based number under two
 * numberings: Row counts across the 12 columns of row A first, Column counts down the 8 rows of
 * column 1 first. ToNumeric validates the text and hands it to the private row- or column-based
 * formula, and ToAlphanumeric reverses both; ColumnToAlphanumeric and ColumnToNumeric build on
 * them for whole columns. GetOrderingStyle classifies a position string by its separator, and
 * CreateSpecimenInfos builds one key-value record per well.
 */
namespace Telvimex.DP.CalcPack.Common.PlateLayout
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Telvimex.DP.CalcPack.Common.Extension;
    using Telvimex.DP.CalcPack.Common.Keywords;

    public static class H12PlateMapping
    {
        private const int PlateWidth = 12;   // 12 columns (for 96) wells
        private const int PlateHeight = 8;   // 8 rows (for 96) wells

        /// <summary>
        /// Checks the separator of a given postion string and return the Ordering style based on the separator
        /// </summary>
        /// <param name="pos">Position value</param>
        /// <returns>Ordering style based on the seaparator</returns>
        public static Ordering GetOrderingStyle(string pos)
        {
            // An empty string is rejected too, with the same ArgumentNullException.
            if (string.IsNullOrEmpty(pos))
            {
                throw new ArgumentNullException("pos");
            }

            var ordering = new Ordering
                               {
                                   OrderingStyle = OrderingStyle.SingleWell
                               };

            // Separators are tested in the order row, column, selection, filter and the first
            // found decides, so "A01-A12" is Row; a string with none stays SingleWell and its
            // Separator is not set here.
            if (pos.Contains(
                StringEnumMapping.GetStringValue(PlatePositionSeparator.RowSeparator)))
            {
                ordering.Separator =
                    StringEnumMapping.GetStringValue(PlatePositionSeparator.RowSeparator)[0];
                ordering.OrderingStyle = OrderingStyle.Row;
            }
            else if (pos.Contains(StringEnumMapping.GetStringValue(PlatePositionSeparator.ColumnSeparator)))
            {
                ordering.Separator =
                     StringEnumMapping.GetStringValue(PlatePositionSeparator.ColumnSeparator)[0];
                ordering.OrderingStyle = OrderingStyle.Column;
            }
            else if (pos.Contains(StringEnumMapping.GetStringValue(PlatePositionSeparator.Selection)))
            {
                ordering.Separator =
                    StringEnumMapping.GetStringValue(PlatePositionSeparator.Selection)[0];
                ordering.OrderingStyle = OrderingStyle.Selection;
            }
            else if (pos.Contains(StringEnumMapping.GetStringValue(PlatePositionSeparator.FilterSelection)))
            {
                ordering.Separator =
                    StringEnumMapping.GetStringValue(PlatePositionSeparator.FilterSelection)[0];
                ordering.OrderingStyle = OrderingStyle.SingleCurve;
            }

            return ordering;
        }

        public static string ToAlphanumeric(int platePosition, OrderingStyle style)
        {
            var alphanumeric = string.Empty;

            // Zero and negative positions give an empty string, as does any style other than
            // Column and Row, which falls through the switch.
            if (platePosition <= 0)
            {
                return alphanumeric;
            }

            switch (style)
            {
                case OrderingStyle.Column:
                    // Column numbering walks down rows A to H, so the remainder by 8 picks the
                    // letter, with 0 meaning H: 10 gives 10 % 8 = 2, 'B', and 10 / 8 = 1 plus 1
                    // for the partial column, "B02"; 8 gives remainder 0, 'H', and 8 / 8 = 1,
                    // "H01".
                    var modulo = platePosition % PlateHeight;
                    var encodingNumber = PlateHeight;
                    if (modulo > 0)
                    {
                        encodingNumber = modulo;
                    }

                    var letter = Convert.ToChar(65 + encodingNumber - 1);

                    var number = platePosition / PlateHeight;
                    if (modulo > 0)
                    {
                        number++;
                    }

                    alphanumeric = letter + String.Format(CultureInfo.InvariantCulture, "{0:00}", number);
                    break;
                case OrderingStyle.Row:
                    if (platePosition > 0)
                    {
                        // Row numbering walks across 12 columns, so (position - 1) / 12 picks the
                        // row and the remainder the column, 0 meaning column 12: 14 gives "B02"
                        // and 12 gives "A12"; positions past 96 reach row 8 and return an empty
                        // string.
                        var letterNumber = (platePosition - 1) / PlateWidth;
                        var rowNumber = platePosition % PlateWidth;
                        if (letterNumber < PlateHeight)
                        {
                            var displayNumber = PlateWidth;
                            if (rowNumber > 0)
                            {
                                displayNumber = rowNumber;
                            }

                            alphanumeric = (char)(65 + letterNumber) + String.Format(CultureInfo.InvariantCulture, "{0:00}", displayNumber);
                        }
                    }

                    break;
            }

            return alphanumeric;
        }

        /// <summary>
        /// Converts the plate position to numeric
        /// </summary>
        /// <param name="platePosition">
        /// The plate position as alphanumeric.
        /// </param>
        /// <param name="style">
        /// The order strategy.
        /// </param>
        /// <returns>
        /// the plate position based on the plate mapping system for DX
        /// </returns>
        public static int ToNumeric(string platePosition, OrderingStyle style)
        {
            // Validation runs before the style is looked at, so a malformed position raises
            // ArgumentException even for an unsupported style; the letter must be uppercase A to H
            // and the number after it 1 to 12.
            CheckPlatePositionIsNotNullOrEmpty(platePosition);

            var letter = GetLetter(platePosition);

            CheckLetterRange(letter, platePosition);

            var number = GetNumber(platePosition);

            CheckNumberRange(number, platePosition);

            switch (style)
            {
                // Only Column and Row are handled, including their aliases XYCoordinate and H12;
                // any other style throws NotSupportedException.
                case OrderingStyle.Column:
                    return GetPositionColumnBased(letter, number);
                case OrderingStyle.Row:
                    return GetPositionRowBased(letter, number);
                default:
                    throw new NotSupportedException(style + " is not supported.");
            }
        }

        public static string ColumnToAlphanumeric(int columnPosition)
        {
            if (columnPosition < 1 || columnPosition > PlateWidth)
            {
                return string.Empty;
            }

            // Column c spans column-numbered positions (c - 1) * 8 + 1 to that plus 7: column 2
            // gives 9 and 16, formatted as "A02;H02". Columns outside 1 to 12 give an empty
            // string.
            var numericStart = (columnPosition - 1) * PlateHeight + 1;
            var numericEnd = numericStart + 7;

            return string.Format(
                CultureInfo.InvariantCulture,
                "{0};{1}",
                ToAlphanumeric(numericStart, OrderingStyle.Column),
                ToAlphanumeric(numericEnd, OrderingStyle.Column));
        }

        public static int ColumnToNumeric(string alphanumericColumnPosition)
        {
            if (string.IsNullOrEmpty(alphanumericColumnPosition))
            {
                return -1;
            }

            // Only the text before the first ';' is kept and read with row numbering: "A02;H02"
            // yields "A02", whose row-based number is 0 * 12 + 2 = 2, so a range from
            // ColumnToAlphanumeric gives back its column. Null or empty input returns -1.
            var splitPosition =
                alphanumericColumnPosition.Split(
                    StringEnumMapping.GetStringValue(PlatePositionSeparator.ColumnSeparator).First()).First();

            return ToNumeric(splitPosition, OrderingStyle.Row);
        }

        public static IEnumerable<IDictionary<string, string>> CreateSpecimenInfos(
            string testName,
            IEnumerable<string> posControls,
            IEnumerable<string> negControls,
            int? filter,
            string assayName,
            bool createNumberOnSamples,
            IEnumerable<int> columns,
            IEnumerable<int> rows)
        {
            // Each control list becomes a dictionary from position to its class name; ToDictionary
            // throws ArgumentException on a duplicate position.
            var posCtrldictionary = posControls.ToDictionary(r => r, r => "PosControl");
            var negCtrldictionary = negControls.ToDictionary(r => r, r => "NegControl");
            return CreateSpecimenInfos(
                testName,
                posCtrldictionary,
                negCtrldictionary,
                filter,
                assayName,
                createNumberOnSamples,
                columns,
                rows);
        }

        public static IEnumerable<IDictionary<string, string>> CreateSpecimenInfos(
            string testName,
            Dictionary<string, string> posControls,
            Dictionary<string, string> negControls,
            int? filter,
            string assayName,
            bool createNumberOnSamples,
            IEnumerable<int> columns,
            IEnumerable<int> rows)
        {
            var sampleCounter = 0;
            var specimenInfos = new List<IDictionary<string, string>>();
            // Columns form the outer loop and rows the inner one, so records come out column by
            // column: columns {1, 2} with rows {0, 1} give A01, B01, A02, B02.
            columns.ForEach(j =>
                {
                    rows.ForEach(i =>
                        {
                            // The row index is turned into its PositionRow name and the column
                            // padded to two digits, so row 1 and column 3 give "B03".
                            var position = Enum.Parse(typeof(PositionRow), Convert.ToString(i, CultureInfo.InvariantCulture))
                                            + Convert.ToString(j, CultureInfo.InvariantCulture).PadLeft(2, '0');

                            var specimenPosition = position;
                            if (filter.HasValue)
                            {
                                // With a filter the stored position gets ":" and the filter, such
                                // as "B03:2", but the control lookups below still use the plain
                                // "B03".
                                specimenPosition += StringEnumMapping.GetStringValue(PlatePositionSeparator.FilterSelection)
                                                    + filter;
                            }

                            var specimenClass = "Sample";
                            var sampleName = string.Empty;

                            // Positive controls are checked first, so a position listed in both
                            // counts as positive.
                            if (posControls.Keys.Contains(position))
                            {
                                sampleName = specimenClass = posControls[position];
                            }
                            else if (negControls.Keys.Contains(position))
                            {
                                sampleName = specimenClass = negControls[position];
                            }
                            else
                            {
                                // The counter is shared by all iterations and rises only for plain
                                // samples, so with createNumberOnSamples names run Sample1,
                                // Sample2 and so on, skipping control wells.
                                sampleCounter++;
                                sampleName = specimenClass;
                                if (createNumberOnSamples)
                                {
                                    sampleName += Convert.ToString(sampleCounter, CultureInfo.InvariantCulture);
                                }
                            }

                            // These keys equal Constant.SpecimenPosition, SpecimenClass,
                            // SampleIdName and TestName; the sample name key is "SampleName", not
                            // Constant.SampleName.
                            var specimenInfo = new Dictionary<string, string>()
                            {
                                { "SpecimenPosition", specimenPosition },
                                { "SpecimenClass", specimenClass },
                                { "SampleName", sampleName },
                                { "TestName", testName },
                            };
                            if (filter.HasValue)
                            {
                                // Only filtered records carry the Analyte entry, so readers of
                                // unfiltered records must not expect it.
                                specimenInfo.Add("Analyte", assayName);
                            }

                            specimenInfos.Add(specimenInfo);
                        });
                });

            return specimenInfos;
        }

        private static int GetPositionColumnBased(char letter, int number)
        {
            // Inverse of the Column branch of ToAlphanumeric: 'B' gives 2, and column 2 gives 2 *
            // 8 - (8 - 2) = 10.
            var encodingNumber = letter - 'A' + 1;
            return (number * PlateHeight) - (PlateHeight - encodingNumber);
        }

        private static int GetPositionRowBased(char letter, int number)
        {
            // Inverse of the Row branch of ToAlphanumeric: 'B' in column 2 gives 1 * 12 + 2 = 14.
            var offset = (letter - 'A') * PlateWidth;
            return offset + number;
        }

        private static void CheckPlatePositionIsNotNullOrEmpty(string platePosition)
        {
            if (string.IsNullOrEmpty(platePosition))
            {
                throw new ArgumentException("platePosition must not be null or empty.", "platePosition");
            }
        }

        private static char GetLetter(string platePosition)
        {
            return platePosition[0];
        }

        private static void CheckLetterRange(char letter, string platePosition)
        {
            // The check is case-sensitive, so a lowercase "b02" is rejected.
            if (letter < 'A' || letter > 'H')
            {
                throw new ArgumentException("invalid platePosition: " + platePosition, "platePosition");
            }
        }

        private static int GetNumber(string platePosition)
        {
            return platePosition.Substring(1).ParseToInt32();
        }

        private static void CheckNumberRange(int number, string platePosition)
        {
            if (number < 1 || number > PlateWidth)
            {
                throw new ArgumentException("invalid platePosition: " + platePosition, "platePosition");
            }
        }
    }
}
