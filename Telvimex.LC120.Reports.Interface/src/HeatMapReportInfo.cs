/*
 * Pairs a heat map bitmap with its dye and parameter strings.
 */
using System.Drawing;
namespace Telvimex.LC120.Reports.Interface
{
    public class HeatMapReportInfo
    {
        public string Dye { get; set; }
        public string Parameter { get; set; }
        public Bitmap  HeatMapImage { get; set; }
    }
}
