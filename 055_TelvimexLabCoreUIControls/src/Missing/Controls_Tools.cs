namespace Telvimex.LabCore.UI.Controls.Tools
{
    public interface ITelvimexVisualTreeHelper
    {
    }

    public interface IValidationStrategy
    {
    }

    public enum SynchronizedCollectionSynchronizationDirection
    {
        DtoToViewModel,
        ViewModelToDto
    }

}
