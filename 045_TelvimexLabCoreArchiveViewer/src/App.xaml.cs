using System.Windows;

namespace Telvimex.LabCore.ArchiveViewer {
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application {
    }
}
