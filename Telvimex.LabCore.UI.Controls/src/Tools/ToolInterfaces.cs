namespace Telvimex.LabCore.UI.Controls.Tools
{
    /// <summary>Finds the elements under a point, topmost first.</summary>
    public interface ITelvimexVisualTreeHelper
    {
        System.Collections.Generic.IEnumerable<object> FindElementsOnHitLayer(System.Windows.Point position);
    }

    /// <summary>Shows a control's validation error in a callout while the control has the focus.</summary>
    public interface IValidationStrategy
    {
        bool HasErrors { get; }

        void OnBindingValidationError(object sender, System.Windows.Controls.ValidationErrorEventArgs args);

        void OnGotFocus();

        void OnLostFocus();
    }

    public enum SynchronizedCollectionSynchronizationDirection
    {
        DtoToViewModel,
        ViewModelToDto
    }

}
