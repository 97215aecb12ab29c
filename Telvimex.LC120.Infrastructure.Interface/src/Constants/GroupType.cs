using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for group type constants.
    /// </summary>
    public enum GroupType
    {
        [Description("Homozygote A")]
        HomozygoteA = 0,
        // Other names the callers use for the same groups carry the same description: the
        // endpoint genotyping calculation sets Genotype1/Genotype2/MixedGenotype/NegativeControl,
        // the genotype resolver reads the Genotype* names, the serializer and the heat map legend
        // use the letter names, the scatter plot Wildtype/Mutant.
        [Description("Homozygote A")]
        A = HomozygoteA,
        [Description("Homozygote A")]
        Genotype1 = HomozygoteA,
        [Description("Homozygote A")]
        GenotypeHomozygousA = HomozygoteA,
        [Description("Homozygote A")]
        Wildtype = HomozygoteA,
        [Description("Heterozygote")]
        Heterozygote = 1,
        [Description("Heterozygote")]
        AB = Heterozygote,
        /// <summary>
        /// The heat map legend shows this entry with the heterozygote display name.
        /// </summary>
        [Description("Heterozygote")]
        AA = Heterozygote,
        [Description("Heterozygote")]
        MixedGenotype = Heterozygote,
        [Description("Heterozygote")]
        GenotypeHeterozygous = Heterozygote,
        [Description("Homozygote B")]
        HomozygoteB = 2,
        [Description("Homozygote B")]
        B = HomozygoteB,
        [Description("Homozygote B")]
        Genotype2 = HomozygoteB,
        [Description("Homozygote B")]
        GenotypeHomozygousB = HomozygoteB,
        [Description("Homozygote B")]
        Mutant = HomozygoteB,
        [Description("Negative")]
        Negative = 3,
        /// <summary>
        /// The heat map legend shows this entry with the negative display name.
        /// </summary>
        [Description("Negative")]
        BB = Negative,
        [Description("Negative")]
        NegativeControl = Negative,
        [Description("Negative")]
        GenotypeNegative = Negative,
        [Description("Unknown")]
        Unknown = 4,
        [Description("Unknown")]
        GenotypeUnknown = Unknown,
        /// <summary>
        /// None, not Unknown, is the "N/A" value. HomozygoteA is zero and therefore the default.
        /// </summary>
        [Description("N/A")]
        None = 5,
        [Description("N/A")]
        Undefined = None,
        /// <summary>
        /// A sample without both dye values: no genotype can be given.
        /// </summary>
        [Description("Error")]
        Error = 6,
        [Description("Error")]
        InsufficientDataQuality = Error,
        [Description("Error")]
        GroupNotValid = Error
    }
}
