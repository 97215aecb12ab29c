using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// View info of a <see cref="ToggleButton"/>: the button is drawn pressed while it is down.
    /// </summary>
    internal class ToggleButtonViewInfo : SimpleButtonViewInfo
    {
        public ToggleButtonViewInfo(ToggleButton owner) : base(owner)
        {
        }

        public override ObjectState State
        {
            get { return ((ToggleButton)OwnerControl).Down ? ObjectState.Pressed : base.State; }
        }
    }
}
