namespace Telvimex.LC120.Reports.Interface
{
    /// <summary>
    /// Positions of the module pages in the report's navigation (INavigationItem.Index). The
    /// experiment's basic information comes first (0), then the run (1), the samples (2), the raw
    /// data and the analyses (4).
    /// </summary>
    public enum NavigationItemIndex
    {
        RawData = 3
    }
}
