/*
 * Keeps the selected tab position, starting at -1 for no selection, and tells subscribers through
 * SelectedIndexChanged whenever that position actually changes.
 */
namespace Telvimex.LabCore.UI.Renderer.WorkArea
{
    using System;

    #region Using Directives

    #endregion

    /// <summary>
    /// Defines the <see cref="ApplicationTabModel" />
    /// </summary>
    public class ApplicationTabModel : IApplicationTabModel, IApplicationTabModelManagement
    {
        #region Fields

        /// <summary>
        /// Defines the selectedIndex
        /// </summary>
        private int selectedIndex = -1;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SelectedIndex
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }

            set
            {
                // Assigning the current value again raises nothing, so setting 2 twice fires the
                // event only once.
                if (this.selectedIndex != value)
                {
                    this.selectedIndex = value;
                    // The field is updated before the event is raised, so handlers that read
                    // SelectedIndex see the new value.
                    this.OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(value));
                }
            }
        }

        #endregion

        #region Constructors

        #endregion

        #region Event Handler

        public event EventHandler<SelectedIndexChangedEventArgs> SelectedIndexChanged;

        private void OnSelectedIndexChanged(SelectedIndexChangedEventArgs e)
        {
            // With no subscribers attached, nothing is called.
            this.SelectedIndexChanged?.Invoke(this, e);
        }

        #endregion
    }
}
