namespace Telvimex.DP.CalcPack.Common.PlateLayout
{
    /// <summary>
    /// The ordering style of a position string together with the separator that selected it.
    /// </summary>
    public class Ordering
    {
        public OrderingStyle OrderingStyle { get; set; }

        public char Separator { get; set; }
    }
}
