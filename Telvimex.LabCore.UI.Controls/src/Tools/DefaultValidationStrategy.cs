using System;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Allows validating a specifc element.
  /// </summary>
  public class DefaultValidationStrategy : IValidationStrategy
  {
    private readonly FrameworkElement element;

    /// <summary>
    /// Creates a new instance of the <see cref="DefaultValidationStrategy"/> class. 
    /// </summary>
    public DefaultValidationStrategy(FrameworkElement elementToValidate)
    {
            Guard.ArgumentIsNotNull(elementToValidate, () => elementToValidate);

      element = elementToValidate;
    }

    /// <summary>
    /// Gets or sets the callout.
    /// </summary>
    public ICallout Callout { get; set; }
    
    /// <summary>
    /// Gets a boolean value indiciating whether the element has errors.
    /// </summary>
    public bool HasErrors
    {
      get
      {
        return Validation.GetHasError(element);
      }
    }

    /// <summary>
    /// Gets or sets the error content.
    /// </summary>
    public object ErrorContent { get; set; }

    /// <summary>
    /// Gets called when the binding validation error event is triggered.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="args">
    /// The arguments.
    /// </param>
    public void OnBindingValidationError(object sender, ValidationErrorEventArgs args)
    {
        Guard.ArgumentIsNotNull(args, () => args);

      // A different error object closes the old callout, so the next one shows the new content.
      // Error content is compared by reference.
      if (ErrorContent != args.Error.ErrorContent && Callout != null)
      {
        Callout.Close();
        Callout = null;
      }

      if (Validation.GetHasError(element))
      {
        if (Callout == null)
        {
          var service = ServiceLocator.Current.Resolve<ICalloutService>();
          ErrorContent = args.Error.ErrorContent;
          Callout = service.ShowValidationCallout(element, ErrorContent, false);
          Callout.Closed += OnCalloutOnClosed;
        }

        // The callout is created hidden while the error is present; OnGotFocus is what makes it
        // visible.
        Callout.IsVisible = false;
      }
      else if (Callout != null)
      {
        Callout.Close();
        Callout = null;
      }
    }

    /// <summary>
    /// Gets called when the element looses the focus.
    /// </summary>
    public void OnLostFocus()
    {
      if (Callout != null)
      {
        Callout.IsVisible = false;
      }
    }

    /// <summary>
    /// Gets called when the element has the focus.
    /// </summary>
    public void OnGotFocus()
    {
      // This uses the last stored ErrorContent, which is null when no binding error event has run
      // yet.
      if (HasErrors)
      {
        if (Callout == null)
        {
          var service = ServiceLocator.Current.Resolve<ICalloutService>();
          Callout = service.ShowValidationCallout(element, ErrorContent, false);
          Callout.Closed += OnCalloutOnClosed;
        }

        Callout.IsVisible = true;
      }
    }

    private void OnCalloutOnClosed(object sender, EventArgs e)
    {
      // Unsubscribing before clearing Callout keeps a closed callout from keeping this strategy
      // alive and from calling back into it.
      Callout.Closed -= OnCalloutOnClosed;
      Callout = null;
    }
  }
}
