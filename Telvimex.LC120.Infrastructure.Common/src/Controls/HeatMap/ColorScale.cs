namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using Telvimex.LC120.Infrastructure.Interface.Services;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// UserControl that displays a color scale
    /// </summary>
    public class ColorScale : UserControl {
      /// <summary>
      /// Parallel to positions: both arrays have the same length, and a color's index is its stop
      /// in the gradient.
      /// </summary>
      private Color[] colors;
      private float[] positions;
      private IContainer components = null;

      /// <summary>
      /// Constructor of the ColorScale class
      /// </summary>
      public ColorScale() {
        this.InitializeComponent();
      }

      //-----------------------------------------------------------------------------
      /// <summary>
      /// Set the flag to force the custom paint of the user control
      /// </summary>
      /// <param name="e">Event parameters</param>
      protected override void OnLoad(EventArgs e) {
        base.OnLoad(e);
        // Makes any resize repaint the whole control, so the gradient is stretched again over the
        // new height instead of only the exposed strip being drawn.
        this.ResizeRedraw = true;
      }

      //-----------------------------------------------------------------------------
      private IColorResolvers colorResolvers;
      /// <summary>
      /// The ColorResolver to be used to build the scale
      /// </summary>
      public IColorResolvers ColorResolver {
        get { return this.colorResolvers; }
        set {
          this.colorResolvers = value;
          this.CreateBrush();
        }
      }

      //-----------------------------------------------------------------------------
      /// <summary>
      /// Reverse the scale.
      /// </summary>
      public void ReverseColors() {
        // Requires a ColorResolver to be set first, because colors is null until then. Only colors
        // is reversed. The positions are evenly spaced, so this alone flips the gradient.
        System.Array.Reverse(this.colors);
        this.Invalidate();
      }

      //-----------------------------------------------------------------------------
      /// <summary>
      /// Custom paint of the user control
      /// </summary>
      /// <param name="e">Paint event parameters</param>
      protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        // A LinearGradientBrush cannot be built on a rectangle with zero width or height, so a
        // collapsed control paints nothing.
        if (this.Width > 0 && this.Height > 0) {

          System.Drawing.Brush myBrush = null;
          System.Drawing.Rectangle ImageSize = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);

          // CreateBrush resets only colors to null, so once a resolver has been set, colors
          // decides which branch runs.
          if (this.colors != null && this.positions != null) {
            ColorBlend myBlend = new ColorBlend();
            myBlend.Colors = this.colors;
            myBlend.Positions = this.positions;

            // The two end colors are replaced by InterpolationColors. Vertical mode puts colors[0]
            // at the top.
            myBrush = new LinearGradientBrush(ImageSize,
                                              this.colors[0],
                                              this.colors[this.colors.Length - 1],
                                              LinearGradientMode.Vertical);
            ((LinearGradientBrush)myBrush).InterpolationColors = myBlend;
          }
          else {
            // Color.Empty has zero alpha, so nothing visible is drawn without a resolver.
            myBrush = new SolidBrush(Color.Empty);
          }
          e.Graphics.FillRectangle(myBrush, ImageSize);
        }
      }

      //-----------------------------------------------------------------------------
      /// <summary>
      /// Create the brush to display the scale for the given colorresolver
      /// </summary>
      private void CreateBrush() {
        if (this.colorResolvers != null) {
          // 101 stops. The resolver is called with the integer indexes 0 to 100.
          this.colors = new Color[101];
          this.positions = new float[this.colors.Length];

          float position = 0;
          // 1 / 100 = 0.01 between stops.
          float delta = 1.0f / (this.positions.Length - 1);
          for (int i = 0; i < this.colors.Length; i++) {
            this.colors[i] = this.colorResolvers.GetColorFromRelativePosition(i);
            this.positions[i] = position;
            position += delta;
          }
          // Adding 0.01 a hundred times in float does not land exactly on 1. ColorBlend needs the
          // last position to be exactly 1.
          this.positions[this.positions.Length - 1] = 1f;
          // After this, the resolver's color for 100 sits at the top and its color for 0 at the
          // bottom.
          System.Array.Reverse(this.colors);
        }
        else {
          this.colors = null;
        }
      }

      #region Dispose
      protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) {
          this.components.Dispose();
        }
        base.Dispose(disposing);
      }

      #endregion

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      }

      #endregion
    }
}
