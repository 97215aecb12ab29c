/*
 * Ties each separator kind to its character through StringValue attributes, read back via
 * StringEnumMapping.GetStringValue.
 */
namespace Telvimex.DP.CalcPack.Common.Keywords
{
    public enum PlatePositionSeparator
    {
        [StringValue("-")]
        RowSeparator,
        [StringValue(";")]
        ColumnSeparator,
        [StringValue(",")]
        Selection,
        [StringValue(":")]
        FilterSelection
    }
}
