using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// A <see cref="CUIBaseAlarmArea"/> class must be used when implementing alarm panels for a thermal cycler instrument.  Refer
    /// to the CUI and L7B UI specifications for detailed descriptions of the alarm area.
    /// </summary>
    [ToolboxItem(false)]
    public partial class CUIBaseAlarmArea : XtraUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CUIBaseAlarmArea"/> class.
        /// </summary>
        public CUIBaseAlarmArea()
        {
            // The designer ties the alarm button panel's enabled and visible state to the
            // permissions "AlarmArea_Button_Enabled" and "AlarmArea_Button_Visible".
            InitializeComponent();
        }        

    }
}
