using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Xml;

using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{
	/// <summary>
	/// A factory class for creating framework dependencies needed for the functionality of the virtual keyboard.
	/// </summary>
	public class KeyboardDependencyFactory : IKeyboardDependencyFactory
	{
		private readonly IKeyboardInputSystem keyboardInputSystem;
		private readonly IReadWriteModifierStateModel modifierStateModel;
		private readonly IDispatcherTimer dispatcherTimer;
		private readonly IVirtualKeyboardService virtualKeyboardService;

		/// <summary>
		/// Definitions read from files are keyed by the file name string exactly as given, so the
		/// same file reached through a differently spelled URI is read again.
		/// </summary>
		private readonly Dictionary<string, KeyboardDefinition> keyboardDefinitionCache;

		private readonly IKeyModels keyModels;

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyboardDependencyFactory"/> class.
		/// </summary>
		public KeyboardDependencyFactory(IKeyboardInputSystem keyboardInputSystem, IReadWriteModifierStateModel modifierStateModel, IVirtualKeyboardService virtualKeyboardService, IDispatcherTimer dispatcherTimer, IKeyModels keyModels)
		{
			this.keyboardDefinitionCache = new Dictionary<string, KeyboardDefinition>();
			Guard.ArgumentIsNotNull(keyboardInputSystem, () => keyboardInputSystem);
			Guard.ArgumentIsNotNull(modifierStateModel, () => modifierStateModel);
			Guard.ArgumentIsNotNull(virtualKeyboardService, () => virtualKeyboardService);
			Guard.ArgumentIsNotNull(dispatcherTimer, () => dispatcherTimer);
			Guard.ArgumentIsNotNull(keyModels, () => keyModels);

			this.keyboardInputSystem = keyboardInputSystem;
			this.modifierStateModel = modifierStateModel;
			this.virtualKeyboardService = virtualKeyboardService;
			this.dispatcherTimer = dispatcherTimer;
			this.keyModels = keyModels;
		}

		/// <summary>
		/// Creates a <see cref="KeyboardViewModel"/> which is composed by the resources provided from a <see cref="IKeyboardDependencyFactory"/> object.
		/// </summary>
		public IKeyboardViewModel CreateKeyboardViewModel()
		{
			return new KeyboardViewModel(this, this.virtualKeyboardService, this.keyModels);
		}

		/// <summary>
		/// Creates all key view models needed to create a custom keyboard.
		/// </summary>
		/// <returns>An <see cref="IKeyViewModels"/> object instance.</returns>
		public IKeyViewModels CreateKeyViewModels()
		{
			return new KeyViewModels(this);
		}

		/// <summary>
		/// Creates a <see cref="KeyViewModel"/> which is composed by the resources provided by the
		/// this <see cref="IKeyboardDependencyFactory"/> object.
		/// </summary>
		/// <param name="keyId">The id of the key.</param>
		/// <param name="isSticky">Whether the key shall act sticky.</param>
		/// <param name="isToggle">Whether the key shall act toggled.</param>
		/// <returns>A new instance of the key view model.</returns>
		public IKeyViewModel CreateKeyViewModel(KeyId keyId, bool isSticky, bool isToggle)
		{
			// keyId is looked up in the input system's key models, not in the keyModels given to
			// the constructor.
			return new KeyViewModel(
				this,
				this.keyboardInputSystem.KeyModels[keyId],
				this.dispatcherTimer,
				isSticky,
				isToggle);
		}

		/// <summary>
		/// Creates an <see cref="CharacterKeyLabelViewModel"/> which is composed by the resources
		/// provided by the this <see cref="IKeyboardDependencyFactory"/> object.
		/// </summary>
		/// <param name="keyModel">The key model of the key to apply the keyboard state from.</param>
		/// <returns>A new instance of <see cref="CharacterKeyLabelViewModel"/></returns>
		public ICharacterKeyLabelViewModel CreateCharacterKeyLabelViewModel(IKeyModel keyModel)
		{
			return new CharacterKeyLabelViewModel(this, this.modifierStateModel, keyModel);
		}

		/// <summary>
		/// Creates a <see cref="StaticKeyLabelViewModel"/> showing the unmodified label of the given key.
		/// </summary>
		/// <param name="keyModel">The key model of the key to take the label from.</param>
		/// <returns>A new instance of <see cref="StaticKeyLabelViewModel"/></returns>
		public IStaticKeyLabelViewModel CreateStaticKeyLabelViewModel(IKeyModel keyModel)
		{
			Guard.ArgumentIsNotNull(keyModel, () => keyModel);

			// With all modifiers off, the label is the key's unmodified one.
			var modifierState = new ModifierState
				{
					IsShiftPressed = false,
					IsAltGrPressed = false,
					IsCapsLockToggled = false
				};

			// The label comes from the input system's model for keyModel.KeyId, not from keyModel
			// itself.
			return new StaticKeyLabelViewModel(
				this.keyboardInputSystem.KeyModels[keyModel.KeyId].GetLabel(modifierState));
		}

		/// <summary>
		/// Creates an <see cref="IKeyLabeler"/> which labels the keys of a keyboard.
		/// </summary>
		/// <param name="keyId">The key id of the key, which displayed value should be decided by the key labeler.</param>
		/// <returns>A new instance of <see cref="IKeyLabeler"/></returns>
		public IKeyLabeler CreateKeyboardLabeler(KeyId keyId)
		{
			IKeyboardLayoutDescriptor keyboardLayout = this.keyModels.KeyboardLayout;

			// A layout with a file name gets its labels from that definition file. Otherwise
			// labels come from characters in CharacterLabelCulture, or from the invariant culture
			// when none is set.
			if (!string.IsNullOrEmpty(keyboardLayout.FileName))
			{
				KeyboardDefinition keyboardDefinition = this.ReadKeyboardDefinition(keyboardLayout.FileName);

				return new XmlKeyLabeler(
					keyboardDefinition,
					this.modifierStateModel,
					keyId);
			}

			return new CharacterKeyLabeler(this.modifierStateModel, keyboardLayout.CharacterLabelCulture ?? CultureInfo.InvariantCulture, this.keyboardInputSystem.KeyModels[keyId]);
		}

		private KeyboardDefinition ReadKeyboardDefinition(string fileName)
		{
			KeyboardDefinition keyboardDefinition;
			// Only definitions that were read successfully are cached. A missing resource or a
			// failure in ReadXml stores nothing, so the next call tries the file again.
			if (!this.keyboardDefinitionCache.TryGetValue(fileName, out keyboardDefinition))
			{
				keyboardDefinition = new KeyboardDefinition();

				// RelativeOrAbsolute accepts both absolute pack URIs and relative resource paths.
				System.Windows.Resources.StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri(fileName, UriKind.RelativeOrAbsolute));

				// A null stream is logged and then reported as an ArgumentException that names the
				// file.
				if (resourceStream == null)
				{
					string message = string.Format(CultureInfo.InvariantCulture, "The file {0} could not be read.", fileName);
					Tracer.Create<KeyboardLayoutDescriptor>().Error(message);
					throw new ArgumentException(message);
				}

				using (var xmlReader = XmlReader.Create(resourceStream.Stream))
				{
					keyboardDefinition.ReadXml(xmlReader);
				}

				this.keyboardDefinitionCache.Add(fileName, keyboardDefinition);
			}

			return keyboardDefinition;
		}

		/// <summary>
		/// Creates a new keyboard state manager.
		/// </summary>
		public IKeyboardStateManager CreateKeyboardStateManager(IKeyboardLayoutDescriptor layoutDescriptor, IKeyViewModels keyViewModels)
		{
			return new KeyboardStateManager(this.modifierStateModel, layoutDescriptor, keyViewModels);
		}
	}
}
