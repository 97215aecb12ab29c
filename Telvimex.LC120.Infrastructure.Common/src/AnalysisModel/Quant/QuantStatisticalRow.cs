/*
 * Builds one statistical grid row from a group of replicate data sources. FillByReplicates copies
 * identity fields from the first replicate, stores the group and then derives display state.
 * UpdateDynamicProperties folds the group into a shared colour, a three-state exclusion flag and
 * the joined position text, then sets Removed through UpdateSettingDependentProperties. The
 * parameterless overloads rerun the same steps on the stored DataSources. CqMean, CqError and
 * Number are plain notifying values that this class never computes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Properties;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Class representing one data row of quant statistical view.
    /// </summary>
    public class QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
        : StatisticalRowBase
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        #region fields

        /// <summary>
        /// Placed between positions in ReplicatePositions, giving text such as "A1, A2".
        /// </summary>
        private const string PositionsSeparator = ", ";

        private double? cqError;

        private double? cqMean;

        /// <summary>
        /// Created once and owned by the row; FillByReplicates refills this same instance, so a
        /// reference held elsewhere sees the new contents.
        /// </summary>
        private readonly List<TDataSource> dataSources = new List<TDataSource>();

        private int? number;

        private double? standard;

        #endregion fields

        #region properties

        /// <summary>
        /// Gets or sets error of Cq calculation for the QuantDataSource objects
        /// this statistical row is built from (replicate group).
        /// </summary>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Cq",
            Justification = "Domain specific name.")]
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1709:IdentifiersShouldBeCasedCorrectly",
            Justification = "Domain specific name.",
            MessageId = "Cq")]
        public double? CqError
        {
            get
            {
                return cqError;
            }
            set
            {
                cqError = value;
                RaisePropertyChanged("CqError");
            }
        }


        /// <summary>
        /// Gets or sets mean Cq value calculated for the QuantDataSource objects
        /// this statistical row is built from (replicate group).
        /// </summary>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1709:IdentifiersShouldBeCasedCorrectly",
            Justification = "Domain specific name.",
            MessageId = "Cq")]
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Cq",
            Justification = "Domain specific name.")]
        public double? CqMean
        {
            get
            {
                return cqMean;
            }
            set
            {
                cqMean = value;
                RaisePropertyChanged("CqMean");
            }
        }


        /// <summary>
        /// Data sources this statistical row is built from/
        /// </summary>
        [XmlIgnore]
        public List<TDataSource> DataSources
        {
            get { return dataSources; }
        }


        /// <summary>
        /// Gets or sets value of Number property.
        /// </summary>
        [XmlIgnore]
        public int? Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
                RaisePropertyChanged("Number");
            }
        }


        /// <summary>
        /// Standard quant value - provided by user - it is used with CqMean values to generate a standard curve for the
        /// gene specified by this row.
        /// </summary>
        [XmlIgnore]
        public double? Standard
        {
            get
            {
                return standard;
            }
            set
            {
                standard = value;
                RaisePropertyChanged("Standard");
            }
        }

        #endregion properties

        /// <summary>
        /// Throws on null or empty input. With several replicates the row stands for the whole
        /// group: MasterReplicate takes the first replicate's Replicate value and Position is null.
        /// With exactly one replicate, Position is copied and MasterReplicate is null. Identity
        /// fields come only from the first replicate, so differing values in later replicates are
        /// ignored.
        /// </summary>
        public virtual void FillByReplicates(IEnumerable<TDataSource> replicates)
        {
            if (replicates == null)
            {
                throw new ArgumentNullException("replicates");
            }
            if (replicates.Count() == 0)
            {
                throw new ArgumentException("At least one replicate has to be provided.", "replicates");
            }

            var firstReplicate = replicates.First();

            Dye = firstReplicate.Dye;
            GeneName = firstReplicate.GeneName;
            MasterReplicate = replicates.Count() > 1 ? firstReplicate.Replicate : null;
            Position = replicates.Count() > 1 ? null : firstReplicate.Position;
            SampleName = firstReplicate.SampleName;
            SampleType = firstReplicate.SampleType;
            // Seeds Standard from the first replicate's StandardOriginal rather than its Standard.
            Standard = firstReplicate.StandardOriginal;
            // Clearing first makes a refill replace the group instead of appending to it.
            dataSources.Clear();
            dataSources.AddRange(replicates);

            // Must come after AddRange because it reads the stored list, not the argument.
            UpdateReplicatePositions();

            UpdateDynamicProperties(replicates);
        }

        /// <summary>
        /// Rejects null or empty input. Colour, exclusion and Removed are computed from the
        /// argument. ReplicatePositions always comes from the stored list, so passing a different
        /// sequence leaves the position text unchanged.
        /// </summary>
        public virtual void UpdateDynamicProperties(IEnumerable<TDataSource> dataSources)
        {
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }
            if (dataSources.Count() == 0)
            {
                throw new ArgumentException("At least one replicate has to be provided.", "dataSources");
            }

            TDataSource firstDataSource = dataSources.First();

            // The colour is kept only when every member shares it; a single data source always
            // passes. Mixed colours give Transparent.
            if (dataSources.All(g => g.Color == firstDataSource.Color))
            {
                Color = firstDataSource.Color;
            }
            else
            {
                Color = Color.Transparent;
            }

            // Three states: all excluded gives true, some excluded gives null and none gives
            // false. For example, two of three excluded yields null.
            if (dataSources.All(g => g.Excluded))
            {
                Excluded = true;
            }
            else if (dataSources.Any(g => g.Excluded))
            {
                Excluded = null;
            }
            else
            {
                Excluded = false;
            }

            UpdateReplicatePositions();

            UpdateSettingDependentProperties(dataSources);
        }

        /// <summary>
        /// Uses the stored list; on a row never filled that list is empty, so this throws
        /// ArgumentException.
        /// </summary>
        public virtual void UpdateDynamicProperties()
        {
            UpdateDynamicProperties(this.DataSources);
        }

        public void UpdateSettingDependentProperties()
        {
            UpdateSettingDependentProperties(this.DataSources);
        }

        /// <summary>
        /// Removed becomes true only when every member has RemovedBySettings; one kept member makes
        /// it false. Because All is true on an empty sequence, an empty set marks the row removed.
        /// </summary>
        protected virtual void UpdateSettingDependentProperties(IEnumerable<TDataSource> dataSources)
        {
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            if (dataSources.All(g => ((DataSourceBase)g).RemovedBySettings))
            {
                Removed = true;
            }
            else
            {
                Removed = false;
            }
        }

        private void UpdateReplicatePositions()
        {
            // Sorting with the PositionComparer in ByRow mode makes the text independent of the
            // order in which replicates were supplied.
            var sorted = dataSources.OrderBy(d => d.Position, 
                new Utils.PositionComparer(Utils.ComparingUtils.PositionCompareType.ByRow));
            var replicatePositions = new List<string>();
            foreach (var d in sorted)
            {
                // Excluded replicates are wrapped in brackets, so A1 kept and A2 excluded give
                // "A1, [A2]".
                if (d.Excluded)
                {
                    replicatePositions.Add(string.Format(
                        CultureInfo.InvariantCulture, "[{0}]", d.Position));
                }
                else
                {
                    replicatePositions.Add(d.Position);
                }
            }
            // ReplicatePositions is an auto-property without notification, so bound views see the
            // new text only when refreshed by other means.
            ReplicatePositions = string.Join(PositionsSeparator, replicatePositions.ToArray());
        }
    }
}
