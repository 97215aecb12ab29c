/*
 * Turns a path and name into a navigation item for an HTML report.
 */
namespace Telvimex.LC120.Reports.Interface
{
    public interface IReportProvider
    {        
        INavigationItem ReportAsHtml(string path, string name);
    }
}
