namespace Telvimex.LabCore.UI.Controls.Tools
{
    public interface ITelvimexVisualTreeHelper
    {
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
