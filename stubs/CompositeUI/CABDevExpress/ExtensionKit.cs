// Stand-in for the CABDevExpress.ExtensionKit namespace (CAB extension for DevExpress controls),
// written for this project. A designer file of the code imports the namespace without using any
// of its types, so it only needs to exist.
namespace CABDevExpress.ExtensionKit
{
    internal static class ExtensionKitNamespace
    {
    }
}
