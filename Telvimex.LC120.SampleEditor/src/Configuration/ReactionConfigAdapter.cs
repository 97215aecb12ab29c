/*
 * Wraps one reactionConfig together with the dye it belongs to, exposing the dye's key and name.
 * The gene and concentration visibility flags are read and written directly on the wrapped object,
 * so changes reach whatever plate configuration holds it.
 */
using System;
using System.Globalization;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Configuration
{
    public class ReactionConfigAdapter : IReactionInPlateConfig
    {
        /// <summary>
        /// Both arguments must be non-null, and the config key must parse to the dye's BusinessKey.
        /// Key "3" with a dye whose BusinessKey is 3 is accepted, while BusinessKey 4 throws
        /// InvalidOperationException. A key that is not an integer string makes int.Parse throw.
        /// </summary>
        public ReactionConfigAdapter(reactionConfig config, IDye associatedDye)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config", "Argument can not be null.");
            }
            if (associatedDye == null)
            {
                throw new ArgumentNullException("associatedDye", "Argument can not be null.");
            }
            if(associatedDye.BusinessKey != int.Parse(config.key, CultureInfo.InvariantCulture))
            {
                throw new InvalidOperationException("The dye does not match with the reaction configuration.");
            }
            dye = associatedDye;
            reactionConfiguration = config;
        }

        #region Implementation of IReactionInPlateConfig

        /// <summary>
        /// Taken from the dye, which the constructor checked against the config key.
        /// </summary>
        public int DyeKey
        {
            get { return dye.BusinessKey; }
        }

        public string DyeName
        {
            get { return dye.Name; }
        }

        public bool IsConcentrationVisible
        {
            get 
        { 
                return reactionConfiguration.hasConcentrationVisible; 
            }
            set { reactionConfiguration.hasConcentrationVisible = value; }
        }

        public bool IsGeneVisible
        {
            get
            {
                return reactionConfiguration.hasGeneVisible;
            }
            set { reactionConfiguration.hasGeneVisible = value; }
        }

        #endregion

        #region Class members
        private IDye dye;
        private reactionConfig reactionConfiguration;
        #endregion
    }
}
