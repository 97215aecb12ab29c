/*
 * A navigator whose up and down buttons scroll a linked WebBrowser's document body by 20 pixels
 * per click, then copy the resulting ScrollTop into the inherited Value. The constructor attaches
 * the handlers to the base ControlNavigator's button events. If no WebBrowser is assigned, or it
 * has no document body, a click does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;


namespace Telvimex.DMCore.CUI.TouchScreen
{
    [ToolboxItem(true), ToolboxBitmap(typeof(GridNavigator), "DesignTime.Navigator.bmp")]
    public class WebBrowserNavigator : ControlNavigator
    {
        const int ScrollStepSize = 20;
        public WebBrowserNavigator() : base()
        {
            ButtonMoveUpClick += new EventHandler(ControlNavigator_ButtonMoveUpClick);            
            ButtonMoveDownClick += new EventHandler(ControlNavigator_ButtonMoveDownClick);
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Name = "WebBrowserNavigator";
        }

        /// <summary>
        /// Assigned by the caller after construction and checked for null on every click.
        /// </summary>
        public WebBrowser WebBrowser { get; set; }

        void ControlNavigator_ButtonMoveUpClick(object sender, EventArgs e)
        {
            if (WebBrowser != null)
            {
                if (WebBrowser.Document != null && WebBrowser.Document.Body != null)
                {
                    WebBrowser.Document.Body.ScrollTop -= ScrollStepSize;
                    // ScrollTop is read back rather than computed, so Value follows the position
                    // the browser actually kept; at the top, 0 - 20 stays 0.
                    this.Value = WebBrowser.Document.Body.ScrollTop;
                }
            }
        }

        void ControlNavigator_ButtonMoveDownClick(object sender, EventArgs e)
        {
            if (WebBrowser != null)
            {
                if (WebBrowser.Document != null && WebBrowser.Document.Body != null)
                {
                    WebBrowser.Document.Body.ScrollTop += ScrollStepSize;
                    this.Value = WebBrowser.Document.Body.ScrollTop;
                }
            }
        }
    }
}
