namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using System;

    using Telvimex.LC120.Infrastructure.Interface.Constants;

    /// <summary>
    /// The helper for Genotype calculations
    /// </summary>
    public class GenotypeResolver
    {
        #region class variables

        private readonly EndpointGenotypingDataModel dataModel;

        private static readonly Properties.Settings settings = Properties.Settings.Default;

        #endregion

        /// <summary>
        /// Initializes a new instance of the GenotypeResolver class.
        /// </summary>
        public GenotypeResolver(EndpointGenotypingDataModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            this.dataModel = model;
        }

        /// <summary>
        /// Changes the name of the display.
        /// </summary>
        /// <param name="groupType">
        /// Type of the group.
        /// </param>
        /// <param name="displayNameNew">
        /// The display name new.
        /// </param>
        /// <returns>
        /// true if successfully changed.
        /// </returns>
        public bool ChangeDisplayName(GroupType groupType, string displayNameNew)
        {
            // Returns false for any group type without a display name, such as GroupNotValid, and
            // leaves the model unchanged.
            bool retVal = true;
            switch (groupType)
            {
                case GroupType.GenotypeHomozygousA:
                    // The new name is stored as given, with no check for null, empty, or a clash
                    // with another group's name, and GetGroupType relies on these names.
                    dataModel.HomozygoteADisplayName = displayNameNew;
                    break;
                case GroupType.GenotypeHomozygousB:
                    dataModel.HomozygoteBDisplayName = displayNameNew;
                    break;
                case GroupType.GenotypeNegative:
                    dataModel.NegativeDisplayName = displayNameNew;
                    break;
                case GroupType.GenotypeUnknown:
                    dataModel.UnknownDisplayName = displayNameNew;
                    break;
                case GroupType.GenotypeHeterozygous:
                    dataModel.HeterozygoteDisplayName = displayNameNew;
                    break;
                default:
                    retVal = false;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Gets the genotype.
        /// </summary>
        /// <param name="groupType">
        /// Type of the group.
        /// </param>
        /// <returns>
        /// the genotype name
        /// </returns>
        public string GetGenotype(GroupType groupType)
        {
            // An unmapped group type yields an empty string rather than null.
            string genotypeName = string.Empty;

            switch (groupType)
            {
                case GroupType.GenotypeHomozygousA:
                    genotypeName = this.dataModel.HomozygoteADisplayName;
                    break;
                case GroupType.GenotypeHomozygousB:
                    genotypeName = this.dataModel.HomozygoteBDisplayName;
                    break;
                case GroupType.GenotypeNegative:
                    genotypeName = this.dataModel.NegativeDisplayName;
                    break;
                case GroupType.GenotypeUnknown:
                    genotypeName = this.dataModel.UnknownDisplayName;
                    break;
                case GroupType.GenotypeHeterozygous:
                    genotypeName = this.dataModel.HeterozygoteDisplayName;
                    break;
            }

            return genotypeName;
        }

        /// <summary>
        /// Gets the type of the group.
        /// </summary>
        /// <param name="genotype">
        /// The genotype.
        /// </param>
        /// <returns>
        /// the Grouptype which corresponds to the given genotype
        /// </returns>
        public GroupType GetGroupType(string genotype)
        {
            // Matching is by substring, and the first hit wins in this order: negative,
            // heterozygote, homozygote A, homozygote B. If one display name holds another, for
            // example "A" inside "A/B", the earlier check takes the match, so the order matters
            // when names are renamed.
            GroupType groupType = GroupType.GroupNotValid;

            // Throws when genotype is null. An empty display name is contained in every string, so
            // the group it belongs to would then match every input.
            if (genotype.Contains(this.dataModel.NegativeDisplayName))
            {
                groupType = GroupType.GenotypeNegative;
            }
            else if (genotype.Contains(this.dataModel.HeterozygoteDisplayName))
            {
                groupType = GroupType.GenotypeHeterozygous;
            }
            else if (genotype.Contains(this.dataModel.HomozygoteADisplayName))
            {
                groupType = GroupType.GenotypeHomozygousA;
            }
            else if (genotype.Contains(this.dataModel.HomozygoteBDisplayName))
            {
                groupType = GroupType.GenotypeHomozygousB;
            }
            else
            {
                // Any text that matches no name falls back to Unknown, never to GroupNotValid.
                groupType = GroupType.GenotypeUnknown;
            }

            return groupType;
        }
    }
}
