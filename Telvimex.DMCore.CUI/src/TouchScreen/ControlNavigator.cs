/*
 * Builds a vertical touch-screen navigation strip with three button pairs (to top/bottom, page
 * up/down, line up/down) stacked inward from the top and bottom edges, and a scroll bar filling
 * the space between them. Each inner button's Click is raised again as a public event of this
 * control, so callers and subclasses subscribe here rather than to the buttons. The visibility
 * properties show or hide a button pair or the scroll bar and then run SetLayout at once; OnLayout
 * also calls it, so positions follow the current visibility and height. Value and MaxValue go
 * straight to the scroll bar without any checks here.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;

namespace Telvimex.DMCore.CUI.TouchScreen
{
    /// <summary>
    /// A vertical navigator for use on the touch screen.
    /// </summary>
    [ToolboxItem(false)]
    public class ControlNavigator : XtraUserControl
    {
        /// <summary>
        /// The scroll bar sits between the upper and lower button stacks; this class only positions
        /// and sizes it and exposes its value range through MaxValue and Value.
        /// </summary>
        private ScrollBar scrollBar;
        /// <summary>
        /// Buttons come in pairs that are shown or hidden together: the up buttons are placed from
        /// the top edge downward, and their partners mirror them from the bottom edge upward.
        /// </summary>
        private SimpleButton btnMoveUp;
        private SimpleButton btnPageUp;
        private SimpleButton btnToTop;
        private SimpleButton btnMoveDown;
        private SimpleButton btnPageDown;
        private SimpleButton btnToBottom;
        /// <summary>
        /// Used only in the constructor, to give each button its image by key.
        /// </summary>
        private CUIButtonProvider cuiButtonProvider;
        #region Events
        /// <summary>
        /// Each event is raised with the clicked inner SimpleButton as sender, not this navigator;
        /// if no handler is attached, the click does nothing.
        /// </summary>
        public event EventHandler ButtonMoveUpClick;
        public event EventHandler ButtonPageUpClick;
        public event EventHandler ButtonToTopClick;
        public event EventHandler ButtonMoveDownClick;
        public event EventHandler ButtonPageDownClick;
        public event EventHandler ButtonToBottomClick;
        #endregion

        /// <summary>
        /// The button's pixel size.
        /// </summary>
        private int fButtonPixelSize = 56;

        /// <summary>
        /// Gap size between controls - right now both horizontally and vertically.
        /// </summary>
        private int fGapSize = 4;

        #region Constructors
        /// <summary>
        /// Creates every child, wires its Click to a forwarding method, styles it and adds it to
        /// Controls; no positions are set here, because SetLayout assigns them whenever layout
        /// runs.
        /// </summary>
        public ControlNavigator()
        {
        
            scrollBar = new ScrollBar();
            btnMoveUp = new SimpleButton();
            btnPageUp = new SimpleButton();
            btnToTop = new SimpleButton();
            btnMoveDown = new SimpleButton();
            btnPageDown = new SimpleButton();
            btnToBottom = new SimpleButton();
            cuiButtonProvider = new CUIButtonProvider();
            // Each forwarder raises exactly one public event; see the Event Handlers region.
            btnMoveUp.Click += new EventHandler(btnMoveUp_Click);
            btnPageUp.Click += new EventHandler(btnPageUp_Click);
            btnToTop.Click += new EventHandler(btnToTop_Click);
            btnMoveDown.Click += new EventHandler(btnMoveDown_Click);
            btnPageDown.Click += new EventHandler(btnPageDown_Click);
            btnToBottom.Click += new EventHandler(btnToBottom_Click);
            //
            // scrollBar
            //
            this.scrollBar.Appearance.BackColor = Color.White;
            this.scrollBar.Appearance.Options.UseBackColor = true;
            // The default range is 0 to 100 with the thumb at 0; callers change it through
            // MaxValue and Value.
            this.scrollBar.MaxValue = 100;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Value = 0;

            //
            // btnMoveUp
            //
            this.btnMoveUp.Appearance.Options.UseForeColor = true;
            // Image keys are passed to the provider as they stand; all six buttons share the same
            // blue background and centred image.
            cuiButtonProvider.SetCUIImage(this.btnMoveUp, "LineUpWhite");
            this.btnMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnMoveUp.BackColor = CUIColor.MiddleBlue;
            this.btnMoveUp.Name = "btnMoveUp";

            //
            // btnPageUp
            //
            this.btnPageUp.Appearance.Options.UseForeColor = true;
            cuiButtonProvider.SetCUIImage(this.btnPageUp, "PageUpWhite");
            this.btnPageUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnPageUp.BackColor = CUIColor.MiddleBlue;
            this.btnPageUp.Name = "btnPageUp";

            //
            // btnToTop
            //
            this.btnToTop.Appearance.Options.UseForeColor = true;
            cuiButtonProvider.SetCUIImage(this.btnToTop, "ToTopWhite");
            this.btnToTop.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnToTop.BackColor = CUIColor.MiddleBlue;
            this.btnToTop.Name = "btnToTop";

            //
            // btnMoveDown
            //
            this.btnMoveDown.Appearance.Options.UseForeColor = true;
            cuiButtonProvider.SetCUIImage(this.btnMoveDown, "LineDownWhite");
            this.btnMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnMoveDown.BackColor = CUIColor.MiddleBlue;
            this.btnMoveDown.Name = "btnMoveDown";

            //
            // btnPageDown
            //
            this.btnPageDown.Appearance.Options.UseForeColor = true;
            cuiButtonProvider.SetCUIImage(this.btnPageDown, "PageDownWhite");
            this.btnPageDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnPageDown.BackColor = CUIColor.MiddleBlue;
            this.btnPageDown.Name = "btnPageDown";

            //
            // btnToBottom
            //
            this.btnToBottom.Appearance.Options.UseForeColor = true;
            cuiButtonProvider.SetCUIImage(this.btnToBottom, "ToBottomWhite");
            this.btnToBottom.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnToBottom.BackColor = CUIColor.MiddleBlue;
            this.btnToBottom.Name = "btnToBottom";


            //
            // ControlNavigator
            //
            this.Controls.Add(this.scrollBar);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnPageUp);
            this.Controls.Add(this.btnToTop);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnPageDown);
            this.Controls.Add(this.btnToBottom);
            this.Name = "ControlNavigator";
            // With the default height of 787, 56-pixel buttons and 4-pixel gaps, the scroll bar
            // gets 427 pixels when everything is visible (see SetLayout).
            this.Size = new System.Drawing.Size(98, 787);
            
        }
        #endregion
       
        #region Properties
        /// <summary>
        /// Set or get the move up/down button visiblity.
        /// </summary>
        public bool ButtonMoveUpDownVisible
        {
            get
            {
                // Reads only the up button; the setter keeps both buttons of the pair equal, so
                // one stands for both.
                return btnMoveUp.Visible;
            }
            set
            {
                btnMoveUp.Visible = value;
                btnMoveDown.Visible = value;
                // Lays out again immediately so that the remaining pairs move into the freed slot.
                this.SetLayout();
            }
        }

        /// <summary>
        /// Set or get the button page visiblity
        /// </summary>
        public bool ButtonPageUpDownVisible
        {
            get
            {
                return btnPageUp.Visible;
            }
            set
            {
                btnPageUp.Visible = value;
                btnPageDown.Visible = value;
                this.SetLayout();
            }
        }

        /// <summary>
        /// Set or get the button to top visiblity
        /// </summary>
        public bool ButtonToTopBottomVisible
        {
            get
            {
                return btnToTop.Visible;
            }
            set
            {
                btnToTop.Visible = value;
                btnToBottom.Visible = value;
                this.SetLayout();
            }
        }

        /// <summary>
        /// Set or get the scrollbar visiblity.
        /// </summary>
        public bool ScrollBarVisible
        {
            get
            {
                return scrollBar.Visible;
            }
            set
            {
                scrollBar.Visible = value;
                // Only the scroll bar's own visibility changes here; the buttons' positions do not
                // depend on it.
                this.SetLayout();
            }
        }

        /// <summary>
        /// Gets or sets the thumb color of the scrollbar.
        /// </summary>
        public Color ScrollBarThumbButtonColor
        {
            get
            {
                return scrollBar.ThumbButtonColor;
            }
            set
            {
                // A colour change does not affect geometry, so unlike the visibility setters this
                // does not call SetLayout.
                scrollBar.ThumbButtonColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color of the scrollbar.
        /// </summary>
        public Color ScrollBarBackColor
        {
            get
            {
                return scrollBar.BackColor;
            }
            set
            {
                scrollBar.BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of the scrollbar.
        /// </summary>
        public int MaxValue
        {
            get
            {
                return scrollBar.MaxValue;
            }
            set
            {
                // There is no clamping here; Value and MaxValue reach the scroll bar unchanged.
                scrollBar.MaxValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the scrollbar.
        /// </summary>
        public int Value
        {
            get
            {
                return scrollBar.Value;
            }
            set
            {
                scrollBar.Value = value;
            }
        }
        #endregion

        #region Layout stuff
        /// <summary>
        /// Handles the control layout.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Runs after the base layout, so every resize of the navigator is followed by a fresh
            // placement of its children.
            this.SetLayout();
        }

        /// <summary>
        /// this function sets the height of the ControlNavigator based on the visibility of other elements
        /// </summary>
        protected virtual void SetLayout()
        {
            //
            // Calculate positions.
            //
            int yPos = 0;

            // Buttons are square, and the scroll bar reuses the same width so the column keeps one
            // width throughout.
            Size buttonSize = new Size(fButtonPixelSize, fButtonPixelSize);

            // All six sizes are set, even for hidden buttons; only visible pairs get new
            // locations, so hidden ones keep their last position.
            this.btnToTop.Size = buttonSize;
            this.btnPageUp.Size = buttonSize;
            this.btnMoveUp.Size = buttonSize;
            this.btnMoveDown.Size = buttonSize;
            this.btnPageDown.Size = buttonSize;
            this.btnToBottom.Size = buttonSize;

            //
            // To Top
            //
            if (this.ButtonToTopBottomVisible)
            {
                // Every child sits at x = fGapSize; yPos is the next free slot counted from the
                // top, and the paired bottom button takes the mirrored slot Height - yPos -
                // fButtonPixelSize.
                this.btnToTop.Location = new Point(fGapSize, yPos);
                this.btnToBottom.Location = new Point(fGapSize, this.Height - yPos - fButtonPixelSize);

                // Moves past this pair. At height 787, ToTop is at 0, ToBottom is at 787 - 0 - 56
                // = 731, and yPos becomes 60.
                yPos += fGapSize + fButtonPixelSize;
            }

            //
            // Page Up
            //
            if (this.ButtonPageUpDownVisible == true)
            {
                // If the top/bottom pair is hidden, yPos is still 0 here, so the page buttons move
                // to the very edges; otherwise, at height 787, PageUp is at 60 and PageDown at
                // 671.
                this.btnPageUp.Location = new Point(fGapSize, yPos);
                this.btnPageDown.Location = new Point(fGapSize, this.Height - yPos - fButtonPixelSize);

                yPos += fGapSize + fButtonPixelSize;
            }

            //
            // Up
            //
            if (this.ButtonMoveUpDownVisible == true)
            {
                // With all pairs shown at height 787, MoveUp is at 120, MoveDown at 611, and yPos
                // ends at 180.
                this.btnMoveUp.Location = new Point(fGapSize, yPos);
                this.btnMoveDown.Location = new Point(fGapSize, this.Height - yPos - fButtonPixelSize);

                yPos += fGapSize + fButtonPixelSize;
            }

            //
            // ScrollBar
            //
            if (this.ScrollBarVisible == true)
            {

                this.scrollBar.Location = new Point(fGapSize, yPos);
                // The scroll bar fills the middle, with as much space below as yPos above: 787 - 2
                // * 180 = 427, so it spans 180 to 607 and leaves one 4-pixel gap before MoveDown
                // at 611.
                this.scrollBar.Size = new Size(fButtonPixelSize, this.Height - 2 * yPos);
            }
        }
        
        #endregion


        #region Event Handlers
        /// <summary>
        /// Handles the MoveUp button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Passes the sender on unchanged, so subscribers receive the inner button; with no
            // subscriber the click is dropped.
            if (ButtonMoveUpClick != null)
            {
                ButtonMoveUpClick(sender, e);
            }

        }
        /// <summary>
        /// Handles the PageUp button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPageUp_Click(object sender, EventArgs e)
        {
            if (ButtonPageUpClick != null)
            {
                ButtonPageUpClick(sender, e);
            }


        
        }

        /// <summary>
        /// Handles the ToTop button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnToTop_Click(object sender, EventArgs e)
        {
            if (ButtonToTopClick != null)
            {
                ButtonToTopClick(sender, e);
            }
        }


        /// <summary>
        /// Handles the MoveDown button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (ButtonMoveDownClick != null)
            {
                ButtonMoveDownClick(sender, e);
            }
        }


        /// <summary>
        /// Handles the PageDown button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPageDown_Click(object sender, EventArgs e)
        {
            if (ButtonPageDownClick != null)
            {
                ButtonPageDownClick(sender, e);
            }

        }


        /// <summary>
        /// Handles the ToBottom button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnToBottom_Click(object sender, EventArgs e)
        {
            if (ButtonToBottomClick != null)
            {
                // The six forwarders all follow this same pattern, each mapping one button to one
                // event with no extra logic.
                ButtonToBottomClick(sender, e);
            }
        }
        #endregion
    }
}
