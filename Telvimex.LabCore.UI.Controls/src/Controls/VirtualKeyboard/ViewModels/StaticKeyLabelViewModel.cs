/*
 * Key label whose text is stored as given, null included, in the constructor; the private setter
 * is used nowhere else here.
 */
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
	public class StaticKeyLabelViewModel : ObservableObject, IStaticKeyLabelViewModel
	{
		public StaticKeyLabelViewModel(string text)
		{
			Text = text;
		}

		public string Text
		{
			get; private set;
		}
	}
}
