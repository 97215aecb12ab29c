/*
 * Event arguments carrying one key view model to event handlers; the constructor assigns it once,
 * and only this class can change it.
 */
using System;

using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
	public class KeyViewModelChangedEventArgs : EventArgs
	{
		public KeyViewModelChangedEventArgs(IKeyViewModel keyViewModel)
		{
			// The argument and an expression naming it go to the guard before anything is stored.
			Guard.ArgumentIsNotNull(keyViewModel, () => keyViewModel);
			
			this.KeyViewModel = keyViewModel;
		}

		public IKeyViewModel KeyViewModel
		{
			get; private set;
		}
	}
}
