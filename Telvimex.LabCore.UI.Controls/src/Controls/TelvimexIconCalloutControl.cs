using System;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// An Icon Callout is a control that informs the user about a certain event
    /// within a pane.
    /// </summary>
    [Obsolete("Use TelvimexCalloutContentControl instead.")]
    public class TelvimexIconCalloutControl : Control
    {
    }
}
