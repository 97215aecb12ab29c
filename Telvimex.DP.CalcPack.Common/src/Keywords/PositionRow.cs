namespace Telvimex.DP.CalcPack.Common.Keywords
{
    /// <summary>
    /// The row letters of a plate
    /// </summary>
    public enum PositionRow
    {
        /// <summary>
        /// CreateSpecimenInfos parses numeric row indexes into these names, so the values must stay
        /// 0..7.
        /// </summary>
        A = 0, 

        B = 1, 

        C = 2, 

        D = 3, 

        E = 4, 

        F = 5, 

        G = 6, 

        H = 7 
    }
}
