using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Telvimex.LabCore.UI.Controls.Shapes;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    /// <summary>
    ///     Adding new UserControl <see cref="UserControl" /> in order to specify our <see cref="ViewAttribute" />.
    /// </summary>
    [View("PennantView")]
    public partial class CalloutPennant : UserControl
    {
        #region Members

        /// <summary>
        /// Holds the effect PART_MainPath had when UpdateShadow first ran, so a shadow turned off
        /// can be put back later.
        /// </summary>
        private Effect dropShadowEffect;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor of CalloutPennant User control.
        /// </summary>
        public CalloutPennant()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Internal methods

        internal void UpdateShadow(bool useShadow)
        {
            // Captured only once; after shadow is turned off the path effect is null, so reading
            // it again would lose the original.
            if (dropShadowEffect == null)
            {
                dropShadowEffect = this.PART_MainPath.Effect;
            }

            // Passing true before any effect existed restores null.
            this.PART_MainPath.Effect = useShadow ? dropShadowEffect : null;
        }

        #endregion
    }
}
