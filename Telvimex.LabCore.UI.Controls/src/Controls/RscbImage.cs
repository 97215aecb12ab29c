/*
 * Image control that decides during layout whether its image needs a maximize button. Each measure
 * pass stores the available width in MaxImageWidth and compares the template's TelvimexImage
 * bitmap with it: an oversized bitmap shows the button unless printing has been prepared, and a
 * fitting one hides it and sizes the element to the bitmap's pixel dimensions. Clicking the image
 * runs MaximizeButtonCommand, but only while the button is visible. A failed load shows the
 * no-image text, and each Source change hides that text again and checks the size once more.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Controls.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Imaging;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class RscbImage : System.Windows.Controls.Control, IPrintableControl
  {
    /// <summary>
    /// Each change goes through SourcePropertyChanged, which hides the no-image text and reruns the
    /// size check.
    /// </summary>
    public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof (ImageSource),
      typeof (RscbImage), new PropertyMetadata(SourcePropertyChanged));

    public static readonly DependencyProperty UriSourceProperty =
      DependencyProperty.Register("UriSource", typeof (System.Uri), typeof (RscbImage), new PropertyMetadata(null));

    public static readonly DependencyProperty MaximizeButtonCommandProperty =
      DependencyProperty.Register("MaximizeButtonCommand", typeof (ICommand), typeof (RscbImage), new PropertyMetadata());

    public static readonly DependencyProperty NoImageTextProperty = DependencyProperty.Register("NoImageText", typeof (string),
                                                                                                typeof (RscbImage), new PropertyMetadata());

    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof (string), typeof (RscbImage),
                                                                                          new PropertyMetadata());

    /// <summary>
    /// Starts Collapsed. ImageFailed makes it Visible and ImageOpened collapses it again.
    /// </summary>
    public static readonly DependencyProperty NoImageTextVisibilityProperty =
      DependencyProperty.Register("NoImageTextVisibility", typeof (Visibility), typeof (RscbImage),
                                  new PropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// Starts Collapsed. UpdateImageSettings shows it only for a bitmap that exceeds MaxImageWidth.
    /// </summary>
    public static readonly DependencyProperty MaximizeButtonVisibilityProperty =
      DependencyProperty.Register("MaximizeButtonVisibility", typeof (Visibility), typeof (RscbImage),
                                  new PropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// The default of 0 is overwritten by every measure pass. Under a parent that measures with
    /// infinite width, no bitmap exceeds the limit, so the button stays hidden.
    /// </summary>
    public static readonly DependencyProperty MaxImageWidthProperty = DependencyProperty.Register("MaxImageWidth", typeof (double),
                                                                                                  typeof (RscbImage),
                                                                                                  new PropertyMetadata(0.0));

    /// <summary>
    /// Points the default style key at this type, so the theme style defined for RscbImage supplies
    /// the template.
    /// </summary>
    static RscbImage() { DefaultStyleKeyProperty.OverrideMetadata(typeof (RscbImage), new FrameworkPropertyMetadata(typeof (RscbImage))); }

    /// <summary>
    /// The text comes from the library's resources and is set per instance, so a style or binding
    /// can still replace it.
    /// </summary>
    public RscbImage() { NoImageText = Telvimex.LabCore.UI.Controls.Resources.ImageNotFoundText; }

    private TelvimexImage image;

    /// <summary>
    /// Only ever set to true, so once printing has been prepared, later size checks keep the button
    /// hidden.
    /// </summary>
    private bool preparedForPrinting;

    /// <summary>
    /// The flag is set before the button is collapsed, so a later UpdateImageSettings call cannot
    /// show the button again.
    /// </summary>
    public void PrepareForPrinting()
    {
      preparedForPrinting = true;
      MaximizeButtonVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Stores the width before the size check, so UpdateImageSettings compares against the space
    /// offered in this pass, and only then lets the base measure run.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
      MaxImageWidth = availableSize.Width;
      UpdateImageSettings();
      return base.MeasureOverride(availableSize);
    }

    public ImageSource Source
    {
      get { return (ImageSource) GetValue(SourceProperty); }
      set { SetValue(SourceProperty, value); }
    }

    public System.Uri UriSource
    {
      get { return (System.Uri) GetValue(UriSourceProperty); }
      set { SetValue(UriSourceProperty, value); }
    }

    public ICommand MaximizeButtonCommand
    {
      get { return (ICommand) GetValue(MaximizeButtonCommandProperty); }
      set { SetValue(MaximizeButtonCommandProperty, value); }
    }

    public string NoImageText
    {
      get { return (string) GetValue(NoImageTextProperty); }
      set { SetValue(NoImageTextProperty, value); }
    }

    public string Title
    {
      get { return (string) GetValue(TitleProperty); }
      set { SetValue(TitleProperty, value); }
    }

    /// <summary>
    /// Plain CLR property with no change notification, so it cannot be the target of a binding.
    /// </summary>
    public string StructuredLegendText { get; set; }

    public Visibility NoImageTextVisibility
    {
      get { return (Visibility) GetValue(NoImageTextVisibilityProperty); }
      set { SetValue(NoImageTextVisibilityProperty, value); }
    }

    public Visibility MaximizeButtonVisibility
    {
      get { return (Visibility) GetValue(MaximizeButtonVisibilityProperty); }
      set { SetValue(MaximizeButtonVisibilityProperty, value); }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // Expects a TelvimexImage named Image. Without it, clicks and load failures are not wired
      // and size updates do nothing.
      image = GetTemplateChild("Image") as TelvimexImage;
      if (image != null)
      {
        // Capturing on press means the release below counts only if the press started on the
        // image.
        image.MouseLeftButtonDown += delegate { image.CaptureMouse(); };

        image.MouseLeftButtonUp += delegate
                                   {
                                     // Capture also makes a release outside the image count; the
                                     // maximize command still runs only while the button is
                                     // visible.
                                     if (image.IsMouseCaptured)
                                     {
                                       image.ReleaseMouseCapture();
                                       RaiseMaximizeButtonCommand();
                                     }
                                   };

        // Load failures on the inner image go through the same path that shows the no-image text.
        image.ImageLoadFailed += delegate { HandleImageFailed(); };
      }

      // Runs even without the template part; with no image it does nothing.
      UpdateImageSettings();
    }

    public double MaxImageWidth
    {
      get { return (double) GetValue(MaxImageWidthProperty); }
      set { SetValue(MaxImageWidthProperty, value); }
    }

    /// <summary>
    /// Goes through the same visibility check as a click, so it does nothing while the button is
    /// hidden.
    /// </summary>
    internal void RaiseImageLeftMouseButtonDown() { RaiseMaximizeButtonCommand(); }

    /// <summary>
    /// Passes null event data; ImageFailed does not read it.
    /// </summary>
    internal void HandleImageFailed() { ImageFailed(this, null); }

    private void ImageOpened(object sender, RoutedEventArgs e)
    {
      NoImageTextVisibility = Visibility.Collapsed;
      UpdateImageSettings();
    }

    private void ImageFailed(object sender, ExceptionRoutedEventArgs args) { NoImageTextVisibility = Visibility.Visible; }

    /// <summary>
    /// Reads the inner image's own Source, not this control's Source property. A non-bitmap source
    /// skips the size check, but the image is made visible in every case.
    /// </summary>
    private void UpdateImageSettings()
    {
      if (image != null)
      {
        var bitmap = image.Source as BitmapSource;
        if (bitmap != null)
        {
          // Width and height are both compared with the same width limit. With 400 available, a
          // 600x300 bitmap and a 300x500 bitmap both show the button, and a 300x200 bitmap hides
          // it.
          if (bitmap.PixelWidth > MaxImageWidth || bitmap.PixelHeight > MaxImageWidth)
            MaximizeButtonVisibility = preparedForPrinting ? Visibility.Collapsed : Visibility.Visible;
          else
          {
            MaximizeButtonVisibility = Visibility.Collapsed;

            // Before the image has loaded, no size binding is made; a later measure pass makes it
            // once IsLoaded is true.
            if (image.IsLoaded)
            {
              // The element's Width and Height then follow the bitmap's pixel counts, through the
              // Bind extension.
              image.Bind(WidthProperty, bitmap, "PixelWidth");
              image.Bind(HeightProperty, bitmap, "PixelHeight");
            }
          }
        }

        image.Visibility = Visibility.Visible;
      }
    }

    /// <summary>
    /// Sources that are not BitmapImage reach HookSourceEvents as null, but the call is made for
    /// every change of Source.
    /// </summary>
    private static void SourcePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      var rscbImage = obj as RscbImage;
      if (rscbImage != null)
        rscbImage.HookSourceEvents(e.OldValue as BitmapImage, e.NewValue as BitmapImage);
    }

    /// <summary>
    /// Executes with a null parameter and only while the maximize button is visible.
    /// </summary>
    private void RaiseMaximizeButtonCommand()
    {
      var command = MaximizeButtonCommand;
      if (command != null && MaximizeButtonVisibility == Visibility.Visible)
        command.Execute(null);
    }

    /// <summary>
    /// For every change of Source it hides the no-image text and reruns the size check.
    /// </summary>
    private void HookSourceEvents(BitmapImage oldSource, BitmapImage newSource) { ImageOpened(this, null); }
  }
}
