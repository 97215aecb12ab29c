/*
 * Carries a callout's header and body, both kept as untyped objects.
 */
using System.ComponentModel.DataAnnotations;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    public class CalloutContent
    {
        public object Body { get; set; }
        public object Header { get; set; }
    }
}
