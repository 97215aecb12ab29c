/*
 * Base row for result grids that holds display and identity values and raises PropertyChanged for
 * Color, DefaultColor, Excluded and ConditionName. For XML serialization only ColorArgb, Excluded
 * and GraphId are written, because every other property carries XmlIgnore. Color itself is
 * therefore persisted only through its ARGB integer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase
{
    /// <summary>
	/// ResultRowBase is a base class for all types of row that should be shown/saved
	/// </summary>
    public class ResultRowBase : INotifyPropertyChanged
    {
        #region private fields

        /// <summary>
        /// Empty until assigned, and Color.Empty.ToArgb() gives 0, so ColorArgb reads 0 for a row
        /// whose color was never set.
        /// </summary>
        private Color color = Color.Empty;
        private Color defaultColor = Color.Empty;
        private bool excluded;
        private string conditionName;

        #endregion
        #region public properties

        [XmlIgnore]
        public Color Color
        {
            get { return color; }
            // Raises the notification on every assignment, even when the value is unchanged,
            // unlike Excluded and ConditionName, which compare first.
            set
            {
                color = value;
                RaisePropertyChanged("Color");
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Argb", Justification = "Argb is part of property name.")]
        public int ColorArgb
        {
            get { return color.ToArgb(); }
            // Assigns through the Color property, so deserializing this value also raises the
            // Color notification. For example, -65536 (0xFFFF0000) becomes opaque red.
            set { Color = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color DefaultColor
        {
            get { return defaultColor; }
            set 
            {
                defaultColor = value;
                RaisePropertyChanged("DefaultColor");
            }
        }

        [XmlIgnore]
        public string Dye { get; set; }

        public bool Excluded
        {
            get { return excluded; }
            set 
            {
                // When the value is unchanged the guard skips the notification, so setting the
                // same flag again raises nothing.
                if (excluded != value)
                {
                    excluded = value;
                    RaisePropertyChanged("Excluded");
                }
            }
        }

        [XmlIgnore]
        public string GeneName { get; set; }

        public Guid GraphId { get; set; }

        [XmlIgnore]
        public string Notes { get; set; }

        [XmlIgnore]
        public int? Number { get; set; }

        [XmlIgnore]
        public string Position { get; set; }

        [XmlIgnore]
        public string PreparationNote { get; set; }

        [XmlIgnore]
        public string SampleName { get; set; }

        [XmlIgnore]
        public string SampleType { get; set; }

        [XmlIgnore]
        public Color SampleTypeColor { get; set; }

        [XmlIgnore]
        public int? SampleTypeKey { get; set; }
        #endregion

        #region old code

        /// <summary>
        /// Current condition name for use in tray result grid
        /// </summary>
        [XmlIgnore]
        public string ConditionName
        {
            get { return conditionName; }
            set 
            {
                if (conditionName != value)
                {
                    conditionName = value;
                    RaisePropertyChanged("ConditionName");
                }
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Utilyty method.")]
        protected void RaisePropertyChanged(string propertyName)
        {
            // Handlers receive this row as sender, and nothing is raised when no handler is
            // attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
