/*
 * Contract for two asynchronous steps of a UI culture change, each reporting completion through an
 * AsyncOperationCallback.
 */
namespace Telvimex.LabCore.Localization {
    using System.Globalization;


    public interface ILocalizationChangeHelper {
        void UICultureChangingAsync(CultureInfo culture, AsyncOperationCallback callback);

        void UICultureChangedAsync(CultureInfo culture, AsyncOperationCallback callback);
    }
}
