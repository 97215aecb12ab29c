using System;
using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Core;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase
{
    /// <summary>
    /// Class representing one data row of statistical view.
    /// </summary>
    public class StatisticalRowBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Color.Empty converts to ARGB 0 through ColorArgb.
        /// </summary>
        private Color color = Color.Empty;

        /// <summary>
        /// The nullable flag has three states: true when all sources are excluded, null when only
        /// some are, and false when none are.
        /// </summary>
        private bool? excluded = false;

        private bool failure;

        private string failureMessage;

        private readonly List<Guid> graphIds = new List<Guid>();

        private string position;

        private bool removed;

        #region events

        public event PropertyChangedEventHandler PropertyChanged;


        [SuppressMessage(
            "Microsoft.Design", 
            "CA1030:UseEventsWhereAppropriate", 
            Justification = "Utilyty method.")]
        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler list is checked for null because raising an event with no subscribers
            // would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(
                    this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion events

        #region properties

        /// <summary>
        /// Gets or sets color property used mainly for curves (chart serie) color.
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                RaisePropertyChanged("Color");
                RaisePropertyChanged("ColorArgb");
            }
        }


        /// <summary>
        /// Gets or sets graph color in ARGB format (property used as binding expression target).
        /// </summary>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Argb",
            Justification = "Argb is part of property name.")]
        public int ColorArgb
        {
            get
            {
                // Read-only and computed from Color; the Color setter notifies "ColorArgb" as well
                // as "Color".
                return color.ToArgb();
            }
        }


        /// <summary>
        /// Dye.
        /// </summary>
        [XmlIgnore]
        public string Dye
        {
            // These auto-properties raise no PropertyChanged, so bound views pick up changes only
            // when they read the row again.
            get;
            set;
        }


        /// <summary>
        /// Flag that indicates that the row's data source was excluded.
        /// </summary>
        [XmlIgnore]
        public bool? Excluded
        {
            get
            {
                return excluded;
            }
            set
            {
                excluded = value;
                RaisePropertyChanged("Excluded");
            }
        }


        /// <summary>
        /// Readonly flag containing the status of given data row.
        /// </summary>
        [XmlIgnore]
        public bool Failure
        {
            get
            {
                return failure;
            }
            set
            {
                failure = value;
                RaisePropertyChanged("Failure");
            }
        }


        /// <summary>
        /// Failure messages - if any plate data item has error, all him error messages are added here.
        /// </summary>
        [XmlIgnore]
        public string FailureMessage
        {
            get
            {
                return failureMessage;
            }
            set
            {
                failureMessage = value;
                RaisePropertyChanged("FailureMessage");
            }
        }


        /// <summary>
        /// Gene name.
        /// </summary>
        [XmlIgnore]
        public string GeneName
        {
            get;
            set;
        }


        /// <summary>
        /// List of unique IDs of fact graphs this row is referring to.
        /// </summary>
        public List<Guid> GraphIds
        {
            // Read-only reference, so the list can be filled in place but never replaced.
            get { return graphIds; }
        }


        /// <summary>
        /// Gets or sets sample name.
        /// </summary>
        [XmlIgnore]
        public string MasterReplicate
        {
            get;
            set;
        }


        /// <summary>
        /// Position - for row containing plate data item it is position in plate, for rows containg more replicates it
        /// is null.
        /// </summary>
        [XmlIgnore]
        public string Position
        {
            get { return position; }
            set
            {
                position = value;
                RaisePropertyChanged("Position");
            }
        }


        /// <summary>
        /// Some state that the item is visually removed from data source - use for replicate data sources.
        /// </summary>
        [XmlIgnore]
        public bool Removed
        {
            get
            {
                return removed;
            }
            set
            {
                // Notifies only on a real change, unlike the other setters in this class.
                if (removed != value)
                {
                    removed = value;
                    RaisePropertyChanged("Removed");
                }
            }
        }


        /// <summary>
        /// Positions of all replicates joined together (also with information about excluded replicates in square
        /// brackets).
        /// </summary>
        [XmlIgnore]
        public string ReplicatePositions
        {
            get;
            set;
        }


        /// <summary>
        /// Sample name.
        /// </summary>
        [XmlIgnore]
        public string SampleName
        {
            get;
            set;
        }


        /// <summary>
        /// Sample type.
        /// </summary>
        [XmlIgnore]
        public string SampleType
        {
            get;
            set;
        }

        #endregion properties
    }
}
