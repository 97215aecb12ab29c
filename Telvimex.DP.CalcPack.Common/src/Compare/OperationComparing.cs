/*
 * Evaluates one Operation between two strings: Equal and NotEqual compare case-insensitively by
 * upper-casing both with the invariant culture, while GreaterThan and SmallerThan parse both as
 * doubles and compare the numbers.
 */
namespace Telvimex.DP.CalcPack.Common.Compare
{
    using System;
    using System.Globalization;

    using Telvimex.DP.CalcPack.Common.Extension;
    using Telvimex.DP.CalcPack.Common.Keywords;

    /// <summary>
    /// Compare methods for operations
    /// </summary>
    public static class OperationComparing
    {
        public static bool Compare(Operation op, string valOrg, string valComparing)
        {
            // A null on either side throws ArgumentNullException before any operation is chosen,
            // even one that would otherwise throw NotImplementedException.
            if (valOrg == null || valComparing == null)
            {
                throw new ArgumentNullException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Cannot compare values, because one of them is null valOrg '{0}, valComparing'{1}'", valOrg, valComparing));
            }

            switch (op)
            {
                case Operation.Equal: 
                    return valOrg.ToUpperInvariant() == valComparing.ToUpperInvariant();
                case Operation.NotEqual:
                    return valOrg.ToUpperInvariant() != valComparing.ToUpperInvariant();
                case Operation.GreaterThan:
                    // The second argument is the left operand, so GreaterThan is true when
                    // valComparing exceeds valOrg: ("5", "7") gives true.
                    return valComparing.ParseToDouble() > valOrg.ParseToDouble();
                case Operation.SmallerThan:
                    return valComparing.ParseToDouble() < valOrg.ParseToDouble();
                // Operation.String, and any value outside the enum, ends here.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
