using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Telvimex.DMCore.CUI
{
	/// <summary>
	/// A button that keeps its pressed state until it is clicked again
	/// </summary>
	[ToolboxItem( true )]
	public class ToggleButton : SimpleButton
	{
		private bool FDown = false;

		/// <summary>
		/// Basic Constructor
		/// </summary>
		public ToggleButton()
		{
			// The handler is called once directly so the CUI skins are registered before the first
			// paint, even if the style never changes.
			LookAndFeel_StyleChanged( null, null );
			this.LookAndFeel.StyleChanged += new EventHandler( LookAndFeel_StyleChanged );
		}
		/// <summary>
		/// Silently re-load our Skins.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LookAndFeel_StyleChanged( object sender, EventArgs e )
		{
			SkinHelper.RegisterCUISkins();
		}
		/// <summary>
		/// Indicates whether or not this ToggleButton is down.
		/// </summary>
		[
		DefaultValue( false ), Category( "Behavior" ),
		Description( "Indicates whether the Button is down" )
		]
		public bool Down
		{
			get
			{
				return FDown;
			}
			set
			{
				// The Down setter syncs the base pressed state and repaints. The key and mouse
				// handlers flip the field directly and rely on the base handlers to redraw.
				FDown = value;
				// update the pressed state
				this.UpdatePressedState( FDown );
				this.Invalidate();
			}
		}
		/// <summary>
		/// Return the Core-Property of XTraEditors.SimpleButton
		/// </summary>
		protected override bool DownCore
		{
			get
			{
				return this.Down;
			}
		}
		/// <summary>
		/// Catch Space-Handling, toggle Down-State
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// support space-bar
			if ( e.KeyData == Keys.Space )
			{
				// The state flips before the base handler runs, so DownCore already reports the
				// new state during the base click handling.
				FDown = !FDown;
			}
			base.OnKeyDown( e );
		}
		/// <summary>
		/// Catch Mouse-Down handling, toggle Down-State
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			// The toggle happens only when the control handles the mouse itself and the left
			// button is pressed, so other buttons do not change the state.
			if ( this.GetStyle( ControlStyles.UserMouse ) && e.Button == MouseButtons.Left )
			{
				FDown = !FDown;
			}
			base.OnMouseDown( e );
		}
		/// <summary>
		/// Create the View-Info structure
		/// </summary>
		/// <returns></returns>
		protected override BaseStyleControlViewInfo CreateViewInfo()
		{
			// ToggleButtonViewInfo is where DownCore is turned into the pressed look.
			return new ToggleButtonViewInfo( this );
		}
		/// <summary>
		/// Method for supporting the designer, not used.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

            this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
			this.Appearance.Options.UseFont = true;
			this.ResumeLayout( false );

		}
	}
}
