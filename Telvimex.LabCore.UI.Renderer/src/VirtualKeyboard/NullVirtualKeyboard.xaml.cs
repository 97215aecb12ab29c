using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;

namespace Telvimex.LabCore.UI.Renderer.VirtualKeyboard
{
	/// <summary>
    /// DoNothing virtual keyboard with no Ui.
	/// </summary>
	public partial class NullVirtualKeyboard
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NullVirtualKeyboard"/> class.
		/// </summary>
		public NullVirtualKeyboard()
		{
			InitializeComponent();
		}
	}

    /// <summary>
    /// View model class for <see cref="NullVirtualKeyboard"/>.
    /// </summary>
    [ViewModel("NullVirtualKeyboard")]
    public class NullVirtualKeyboardViewModel
    {
        /// <summary>
        /// Gets the command object used for providing the CloseKeyboardCommand command.
        /// </summary>
        public ICommand CloseKeyboardCommand
        {
            get
            {
                // A new command is made on each read; any binding just uses the instance it got.
                return new DelegateCommand(
                    () =>
                        {
                            var virtualKeyboardService = ServiceLocator.Current.Resolve<IVirtualKeyboardService>();
                            
                            // A null check guards the case where the service resolves to null, so
                            // the command then does nothing.
                            if (virtualKeyboardService != null)
                            {
                                virtualKeyboardService.HideVirtualKeyboardIfNeeded();
                            }
                        });
            }
        }
    }
}
