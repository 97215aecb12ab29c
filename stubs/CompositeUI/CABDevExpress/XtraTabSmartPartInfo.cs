// Stand-in for CABDevExpress.SmartPartInfos.XtraTabSmartPartInfo (CAB extension for DevExpress
// controls), written for this project: the info an XtraTabWorkspace shows a smart part with.
using Microsoft.Practices.CompositeUI.SmartParts;

namespace CABDevExpress.SmartPartInfos
{
    /// <summary>Title becomes the tab page's caption.</summary>
    public class XtraTabSmartPartInfo : SmartPartInfo
    {
    }
}
