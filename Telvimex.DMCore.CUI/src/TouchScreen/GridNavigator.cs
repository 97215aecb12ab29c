using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.DMCore.CUI.TouchScreen
{
	/// <summary>
	/// This control is used in GridDialog. 
	/// It's basically a NavigatableControlNavigator with the following additional functions:
	/// - lets you define the backcolor and the thumbbutton color of scrollbar.
	/// - a filter-Button. if you click on it, the event ButtonFilterClick is raised to allow
	///		to define a function which is executed after clicking 
	/// </summary>
	[ToolboxItemAttribute(true)]
	[ToolboxBitmap(typeof(GridNavigator), "DesignTime.Navigator.bmp")]
	public class GridNavigator : XtraUserControl
	{
		private NavigatableControlNavigator navigatableControlNavigator;
		private SimpleButton btnFilter;
		private CUIButtonProvider cuiButtonProvider;
		private System.Windows.Forms.Panel panelFilterButton;
		/// <summary>
		/// Edge length of the filter button and the gap around it, in pixels. SetLayout derives the
		/// panel size from both.
		/// </summary>
		int fButtonPixelSize = 56;
		int fGapSize = 4;
		public event System.EventHandler ButtonFilterClick;

		/// <summary>
		/// Raised with the button as sender. Without subscribers a click does nothing.
		/// </summary>
		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			//invoke the clickevent. 
			if (ButtonFilterClick != null)
				ButtonFilterClick(sender, e);
		}

		public GridNavigator()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridNavigator));
			this.navigatableControlNavigator = new NavigatableControlNavigator();
			this.cuiButtonProvider = new CUIButtonProvider();
			this.btnFilter = new SimpleButton();
			this.panelFilterButton = new System.Windows.Forms.Panel();
			// 
			// btnFilter
			// 
			this.btnFilter.Click += new System.EventHandler(btnFilter_Click);
			this.cuiButtonProvider.SetCUIImage(this.btnFilter, "FilterWhite");
			this.btnFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnFilter.BackColor = CUIColor.MiddleBlue;
			this.btnFilter.Name = "btnFilter";
			// 
			// panelFilterButton
			// 
			this.panelFilterButton.Dock = DockStyle.Top;

			// 
			// navigatableControlNavigator
			// 
			this.navigatableControlNavigator.Dock = DockStyle.Fill;

			// 
			// GridNavigator
			// 
			this.Appearance.BackColor = Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			// Order matters for docking. The Fill navigator is added first, so the Top-docked
			// filter panel, added later, is docked first and the navigator takes only the space
			// below it. Swapping these two lines lets the navigator cover the panel.
			this.Controls.Add(this.navigatableControlNavigator);
			this.Controls.Add(this.panelFilterButton);
			this.panelFilterButton.Controls.Add(this.btnFilter);
			this.Name = "GridNavigator";
		}


		/// <summary>
		/// gets or sets the control the navigatorcontrol is bound to.
		/// </summary>
		public INavigatableControl GridControl
		{
			// The inner navigator acts on whatever control is set here. GridDialog passes its
			// grid.
			get { return navigatableControlNavigator.NavigatableControl; }

			set
			{
				navigatableControlNavigator.NavigatableControl = value;
			}
		}

		/// <summary>
		/// shows or hides the filter-button.
		/// </summary>
		public bool ButtonFilterVisible
		{
			get
			{
				// Hides the whole panel rather than only the button, so the Fill-docked navigator
				// also takes the panel's space.
				return panelFilterButton.Visible;
			}
			set
			{
				panelFilterButton.Visible = value;
			}
		}

		/// <summary>
		/// shows or hides the ArrowUp and ArrowDown-buttons
		/// </summary>
		public bool ButtonMoveUpDownVisible
		{
			get { return navigatableControlNavigator.ButtonMoveUpDownVisible; }

			set
			{
				navigatableControlNavigator.ButtonMoveUpDownVisible = value;
			}
		}

		/// <summary>
		/// shows or hides the PageUp and PageDown-buttons
		/// </summary>
		public bool ButtonPageUpDownVisible
		{
			get { return navigatableControlNavigator.ButtonPageUpDownVisible; }

			set
			{
				navigatableControlNavigator.ButtonPageUpDownVisible = value;
			}
		}

		/// <summary>
		/// shows or hides the FirstRow and LastRow-buttons.
		/// </summary>
		public bool ButtonToTopBottomVisible
		{
			get { return navigatableControlNavigator.ButtonToTopBottomVisible; }

			set
			{
				navigatableControlNavigator.ButtonToTopBottomVisible = value;
			}
		}

		/// <summary>
		/// shows or hides the scrollbar.
		/// </summary>
		public bool ScrollBarVisible
		{
			get { return navigatableControlNavigator.ScrollBarVisible; }

			set
			{
				navigatableControlNavigator.ScrollBarVisible = value;
			}
		}

		/// <summary>
		/// property to change the color of the scrollbar-thumb.
		/// </summary>
		public System.Drawing.Color ScrollBarThumbButtonColor
		{
			get { return navigatableControlNavigator.ScrollBarThumbButtonColor; }

			set
			{
				navigatableControlNavigator.ScrollBarThumbButtonColor = value;
			}
		}

		/// <summary>
		/// property to change the background color of the scrollbar.
		/// </summary>
		public System.Drawing.Color ScrollBarBackColor
		{
			get { return navigatableControlNavigator.ScrollBarBackColor; }

			set
			{
				navigatableControlNavigator.ScrollBarBackColor = value;
			}
		}

		/// <summary>
		/// max value ist max row count normally.
		/// </summary>
		public int MaxValue
		{
			// GridDialog keeps this at the row count of its grid minus one.
			get { return navigatableControlNavigator.MaxValue; }

			set
			{
				navigatableControlNavigator.MaxValue = value;
			}
		}

		/// <summary>
		/// value of the control
		/// </summary>
		public int Value
		{
			get { return navigatableControlNavigator.Value;
			}
			set { navigatableControlNavigator.Value = value;
			}
		}

		/// <summary>
		/// Runs after the base layout, so the fixed sizes of the filter panel and button are
		/// reapplied on every layout pass.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			SetLayout();
		}

		/// <summary>
		/// sets the layout on the screen.
		/// </summary>
		protected virtual void SetLayout()
		{
			// With the defaults the panel is 64 x 60. The 56-pixel button at x = 4 leaves a
			// 4-pixel gap to the left, to the right and below.
			this.panelFilterButton.Size = new System.Drawing.Size(fButtonPixelSize + 2 * fGapSize, fButtonPixelSize + fGapSize);
			this.btnFilter.Size = new System.Drawing.Size(fButtonPixelSize, fButtonPixelSize);
			this.btnFilter.Location = new System.Drawing.Point(fGapSize, 0);
		}
	}
}
