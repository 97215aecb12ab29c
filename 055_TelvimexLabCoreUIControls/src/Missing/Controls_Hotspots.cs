namespace Telvimex.LabCore.UI.Controls.Hotspots
{
    public delegate void HotspotRegisteredEventHandler(object sender, System.EventArgs e);

}
