/*
 * A module that builds one experiment's HTML report as a navigation item.
 */
namespace Telvimex.LC120.Reports.Interface
{
    public interface IReportableModule
    {
        INavigationItem CreateReportHtml(string experimentId,string path, string name);
        string ReportFileName { get; }
    }
}
