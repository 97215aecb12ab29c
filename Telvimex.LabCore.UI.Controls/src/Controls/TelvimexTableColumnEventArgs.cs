/*
 * Event data that carries one DataGridColumn, settable by the raiser.
 */
using System;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexTableColumnEventArgs : EventArgs
    {
        public DataGridColumn Column { get; set; }
    }
}
