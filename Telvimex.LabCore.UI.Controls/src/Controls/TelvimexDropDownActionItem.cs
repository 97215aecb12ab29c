namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// A ComboBoxItem that contains a delegate invoked when clicking it.
    /// </summary>
    public class TelvimexDropDownActionItem : TelvimexComboBoxItem
    {
        /// <summary>
        /// A delegate invoked when clicking this item.
        /// </summary>
        public TelvimexDropDownAction Action { get; set; }
    }
}
