using System;
using System.Linq;
using Telvimex.DMCore.CUI;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using System.ComponentModel;
using System.Drawing;

namespace Telvimex.DMCore.CUI.TouchScreen
{
    /// <summary>
    /// This class can be used for connecting a TouchScreenNavigator with another control which implements INavigatableControl
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(GridNavigator), "DesignTime.Navigator.bmp")]
    public class NavigatableControlNavigator : ControlNavigator
    {
        /// <summary>
        /// The control that should be navigated using the navigator
        /// </summary>
        public INavigatableControl
            NavigatableControl
        { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public NavigatableControlNavigator()
            : base()
        {
            // The subclass wires itself to its base's public events, so other subscribers to the
            // same events still run alongside these handlers.
            this.ButtonMoveUpClick += new EventHandler(ControlNavigator_ButtonMoveUpClick);
            this.ButtonPageUpClick += new EventHandler(ControlNavigator_ButtonPageUpClick);
            this.ButtonToTopClick += new EventHandler(ControlNavigator_ButtonToTopClick);
            this.ButtonMoveDownClick += new EventHandler(ControlNavigator_ButtonMoveDownClick);
            this.ButtonPageDownClick += new EventHandler(ControlNavigator_ButtonPageDownClick);
            this.ButtonToBottomClick += new EventHandler(ControlNavigator_ButtonToBottomClick);

            // A transparent background lets the host's background show around the buttons.
            this.Appearance.BackColor = Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            // The name string is kept as set here and does not match the class name.
            this.Name = "TreeListNavigator";


        }


        #region event handler implementations

        /// <summary>
        /// event handler for move-up-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlNavigator_ButtonMoveUpClick(object sender, EventArgs e)
        {
            // Clicks are ignored until NavigatableControl is assigned, and again if it is set back
            // to null.
            if (NavigatableControl != null)
            {
                // Line up maps to Prev. Each button maps one to one onto a NavigatorButtonType,
                // and the target control decides what that action means.
                NavigatableControl.DoAction(NavigatorButtonType.Prev);
            }
        }

        /// <summary>
        /// event handler for pageup-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlNavigator_ButtonPageUpClick(object sender, EventArgs e)
        {
            if (NavigatableControl != null)
            {
                NavigatableControl.DoAction(NavigatorButtonType.PrevPage);
            }
        }

        /// <summary>
        /// event handler for gotofirst-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlNavigator_ButtonToTopClick(object sender, EventArgs e)
        {
            if (NavigatableControl != null)
            {
                // Top maps to First and bottom to Last, which move to an end rather than by a
                // fixed step.
                NavigatableControl.DoAction(NavigatorButtonType.First);
            }
        }

        /// <summary>
        /// event handler for move-down-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlNavigator_ButtonMoveDownClick(object sender, EventArgs e)
        {
            if (NavigatableControl != null)
            {
                NavigatableControl.DoAction(NavigatorButtonType.Next);
            }
        }

        /// <summary>
        /// event handler for pagedown-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlNavigator_ButtonPageDownClick(object sender, EventArgs e)
        {
            if (NavigatableControl != null)
            {
                NavigatableControl.DoAction(NavigatorButtonType.NextPage);
            }
        }

        /// <summary>
        /// event handler for gotolast-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlNavigator_ButtonToBottomClick(object sender, EventArgs e)
        {
            if (NavigatableControl != null)
            {
                NavigatableControl.DoAction(NavigatorButtonType.Last);
            }
        }


        #endregion
    }
}
