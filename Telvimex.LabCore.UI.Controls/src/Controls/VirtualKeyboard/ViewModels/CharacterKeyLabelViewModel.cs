namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    using System;

    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

    /// <summary>
    /// View model for the label of a character key, split into four quadrants.
    /// </summary>
    public class CharacterKeyLabelViewModel : ObservableObject, ICharacterKeyLabelViewModel, IDisposable
    {
        #region Fields

        private readonly IReadOnlyModifierStateModel modifierStateModel;
        private readonly KeyId keyId;
        private readonly IKeyLabeler characterKeyLabeler;
        private readonly IKeyModel keyModel;
        private bool disposed;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterKeyLabelViewModel"/> class.
        /// </summary>
        /// <param name="factory">The factory that creates the necessary model to determine the key's label</param>
        /// <param name="modifierStateModel">The state of the ctrl and shift key.</param>
        /// <param name="keyModel">Describes the state of the keyboard key</param>
        public CharacterKeyLabelViewModel(
            IKeyboardDependencyFactory factory,
            IReadOnlyModifierStateModel modifierStateModel,
            IKeyModel keyModel)
        {
            Guard.ArgumentIsNotNull(factory, () => factory);
            Guard.ArgumentIsNotNull(modifierStateModel, () => modifierStateModel);
            Guard.ArgumentIsNotNull(keyModel, () => keyModel);
            // The labeler is created for this key id, so a key model without an id is rejected
            // here.
            Guard.ArgumentIsNotNull(keyModel.KeyId, "keyModel.KeyId");

            this.modifierStateModel = modifierStateModel;
            this.keyModel = keyModel;
            this.keyId = keyModel.KeyId;
            this.characterKeyLabeler = factory.CreateKeyboardLabeler(this.keyId);

            var isPressed = this.keyModel.IsPressed;
            // A quadrant is active when its flag is set in ActiveLabelQuadrants. For example,
            // TopLeft | BottomRight makes those two active and the other two inactive, while all
            // four share the same pressed value.
            this.BottomRight = new CharacterKeyLabelPartViewModel(
                new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.BottomRight) != 0, isPressed),
                this.characterKeyLabeler.BottomRightText);
            this.BottomLeft = new CharacterKeyLabelPartViewModel(
                new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.BottomLeft) != 0, isPressed),
                this.characterKeyLabeler.BottomLeftText);
            this.TopRight = new CharacterKeyLabelPartViewModel(
                new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.TopRight) != 0, isPressed),
                this.characterKeyLabeler.TopRightText);
            this.TopLeft = new CharacterKeyLabelPartViewModel(
                new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.TopLeft) != 0, isPressed),
                this.characterKeyLabeler.TopLeftText);

            // Subscribe only after all four parts exist, so a handler never meets a null quadrant.
            // These subscriptions hold this instance in the models' events until Dispose removes
            // them.
            this.modifierStateModel.ModifiedStateChanged += this.ModifierStateModelModifiedStateChanged;
            this.keyModel.IsPressedChanged += this.LeyModelIsPressedChanged;
        }

        #endregion

        #region Methods

        private void LeyModelIsPressedChanged(object sender, EventArgs e)
        {
            // A press changes only the pressed and active state; the texts stay as they are and
            // the labeler is not refreshed.
            this.UpdateLabelStates();
        }

        private void ModifierStateModelModifiedStateChanged(object sender, EventArgs e)
        {
            // Refresh must run before the texts and states are read, because the labeler's texts
            // and active quadrants depend on the shift and control state and would otherwise still
            // show the previous modifier state.
            this.characterKeyLabeler.Refresh();
            this.UpdateLabelTexts();
            this.UpdateLabelStates();
        }

        #endregion

        /// <summary>
        /// Gets the key id.
        /// </summary>
        public KeyId KeyId => this.keyId;

        /// <summary>
        /// Gets a value indicating whether the key is pressed.
        /// </summary>
        public bool IsPressed => this.keyModel.IsPressed;

        /// <summary>
        /// Updates the label states.
        /// </summary>
        private void UpdateLabelStates()
        {
            // Read once so all four quadrants get the same pressed value even if it changes while
            // they are being updated.
            var isPressed = this.IsPressed;
            this.BottomLeft.State = new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.BottomLeft) != 0, isPressed);
            this.TopLeft.State = new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.TopLeft) != 0, isPressed);
            this.BottomRight.State = new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.BottomRight) != 0, isPressed);
            this.TopRight.State = new LabelState((this.characterKeyLabeler.ActiveLabelQuadrants & LabelQuadrants.TopRight) != 0, isPressed);
        }

        private void UpdateLabelTexts()
        {
            this.BottomLeft.Text = this.characterKeyLabeler.BottomLeftText;
            this.TopLeft.Text = this.characterKeyLabeler.TopLeftText;
            this.BottomRight.Text = this.characterKeyLabeler.BottomRightText;
            this.TopRight.Text = this.characterKeyLabeler.TopRightText;
        }

        /// <summary>
        /// Gets the bottom left quadrant's label.
        /// </summary>
        public CharacterKeyLabelPartViewModel BottomLeft { get; private set; }

        /// <summary>
        /// Gets the top left quadrant's label.
        /// </summary>
        public CharacterKeyLabelPartViewModel TopLeft { get; private set; }

        /// <summary>
        /// Gets the bottom right quadrant's label.
        /// </summary>
        public CharacterKeyLabelPartViewModel BottomRight { get; private set; }


        /// <summary>
        /// Gets the top right quadrant's label.
        /// </summary>
        public CharacterKeyLabelPartViewModel TopRight { get; private set; }


        /// <summary>
        /// Releases all resources consumed by this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Handlers are already detached, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CharacterKeyLabelViewModel"/> class.
        /// </summary>
        ~CharacterKeyLabelViewModel()
        {
            // Passes false so the finalizer never touches the model fields; their events are only
            // detached through Dispose.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases the unmanaged resources and disposes of the managed resources used.
        /// </summary>
        /// <param name="disposing">
        /// Pass <see langword="true"/> to dispose managed and unmanaged resources; <see langword="false"/>
        /// to dispose only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first one.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.modifierStateModel.ModifiedStateChanged -= this.ModifierStateModelModifiedStateChanged;
                    this.keyModel.IsPressedChanged -= this.LeyModelIsPressedChanged;
                }

                this.disposed = true;
            }
        }
    }
}
