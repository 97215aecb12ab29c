/*
 * Holds the display options for a ratio bar chart: Y axis scaling, which ratio to plot, whether
 * error bars show, and ordered lists of genes, samples, conditions and dimensions. Scalar setters
 * raise PropertyChanged only when the value really changes and notification is not suspended. The
 * list properties are read-only and return the same list objects for the life of the instance.
 * Initialize copies another instance into this one, and Clone uses it to build an independent
 * copy. The symbol defined here keeps the SuppressMessage attribute below in the compiled output,
 * since that attribute only takes effect when CODE_ANALYSIS is defined.
 */
#define CODE_ANALYSIS

using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel
{
    public class DataVisualizationSettings : INotifyPropertyChanged, ICloneable
    {
        private AxisScaling axisYScaling;
        private BindingList<string> conditionOrder = new BindingList<string>();
        private BindingList<Dimension> dimensionOrder = new BindingList<Dimension>();
        private DisplayRatioType displayRatio;
        private BindingList<string> geneOrder = new BindingList<string>();
        private BindingList<string> sampleOrder = new BindingList<string>();
        private bool showErrorBars;

        /// <summary>
        /// Each member carries a DescriptionAttribute with readable text that can be looked up by
        /// reflection.
        /// </summary>
        public enum DisplayRatioType
        {
            [Description("Relative")]
            Relative,
            [Description("Normalized")]
            Normalized,
            [Description("Scaled")]
            Scaled
        };

        public enum AxisScaling
        {
            [Description("Linear")]
            Linear,
            [Description("Logarithmic")]
            Logarithmic
        };

        public enum Dimension
        {
            [Description ("Gene")]
            Gene,
            [Description("Sample")]
            Sample,
            [Description("Condition")]
            Condition
        };

        public AxisScaling AxisYScaling
        {
            get
            {
                return axisYScaling;
            }
            set
            {
                if (axisYScaling != value)
                {
                    axisYScaling = value;
                    RaisePropertyChanged("AxisYScaling");
                }
            }
        }

        /// <summary>
        /// Kept out of XML serialization, so a deserialized instance starts with notifications
        /// enabled.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ChangeNotificationSuspended { get; set; }

        public BindingList<string> ConditionOrder
        {
            get
            {
                return conditionOrder;
            }
        }

        public BindingList<Dimension> DimensionOrder
        {
            get
            {
                return dimensionOrder;
            }
        }


        public DisplayRatioType DisplayRatio
        {
            get
            {
                return displayRatio;
            }
            set
            {
                if (displayRatio != value)
                {
                    displayRatio = value;
                    RaisePropertyChanged("DisplayRatio");
                }
            }
        }

        public BindingList<string> GeneOrder
        {
            get
            {
                return geneOrder;
            }
        }

        public BindingList<string> SampleOrder
        {
            get
            {
                return sampleOrder;
            }
        }

        public bool ShowErrorBars
        {
            get
            {
                return showErrorBars;
            }
            set
            {
                if (showErrorBars != value)
                {
                    showErrorBars = value;
                    RaisePropertyChanged("ShowErrorBars");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Utility method.")]
        protected void RaisePropertyChanged(string propertyName)
        {
            // Both the scalar setters and NotifyChange go through this check, so setting the
            // suspend flag silences all of them at once.
            if (PropertyChanged != null && ChangeNotificationSuspended == false)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        } 
  
        /// <summary>
        /// Strings are immutable and the enums are value types, so copying the list elements gives
        /// a copy that shares no mutable state with the source.
        /// </summary>
        public object Clone()
        {
            var clonedObject = new DataVisualizationSettings();
            clonedObject.Initialize(this);
            return clonedObject;
        }

        public bool ContainsConditionDimension()
        {
            // An empty list, or one holding only null or empty strings, counts as having no
            // condition dimension.
            return conditionOrder.Any(g => string.IsNullOrEmpty(g) == false);
        }

        public bool ContainsGeneDimension()
        {
            return geneOrder.Any(g => string.IsNullOrEmpty(g) == false);
        }

        public bool ContainsSampleDimension()
        {
            return sampleOrder.Any(g => string.IsNullOrEmpty(g) == false);
        }

        /// <summary>
        /// Scalars are assigned straight to their fields, so no PropertyChanged is raised for them.
        /// Callers can use NotifyChange afterwards if bound views must refresh.
        /// ChangeNotificationSuspended is not copied. Passing null throws before anything is
        /// changed. Passing this instance clears each list before reading it, which empties all
        /// four lists.
        /// </summary>
        public void Initialize(DataVisualizationSettings settings)
        {
            axisYScaling = settings.axisYScaling;

            // Each list keeps its own object so existing bindings stay attached. Its change events
            // are turned off during the refill, so listeners get one Reset event instead of one
            // Clear event plus one event for each added item.
            conditionOrder.RaiseListChangedEvents = false;
            conditionOrder.Clear();
            foreach (var conditionIndex in settings.conditionOrder)
            {
                conditionOrder.Add(conditionIndex);
            }

            conditionOrder.RaiseListChangedEvents = true;
            conditionOrder.ResetBindings();

            dimensionOrder.RaiseListChangedEvents = false;
            dimensionOrder.Clear();
            foreach (var order in settings.dimensionOrder)
            {
                dimensionOrder.Add(order);
            }

            dimensionOrder.RaiseListChangedEvents = true;
            dimensionOrder.ResetBindings();

            displayRatio = settings.displayRatio;

            geneOrder.RaiseListChangedEvents = false;
            geneOrder.Clear();
            foreach (var geneIndex in settings.geneOrder)
            {
                geneOrder.Add(geneIndex);
            }

            geneOrder.RaiseListChangedEvents = true;
            geneOrder.ResetBindings();

            sampleOrder.RaiseListChangedEvents = false;
            sampleOrder.Clear();
            foreach (var sampleIndex in settings.sampleOrder)
            {
                sampleOrder.Add(sampleIndex);
            }

            sampleOrder.RaiseListChangedEvents = true;
            sampleOrder.ResetBindings();

            showErrorBars = settings.showErrorBars;
        }

        /// <summary>
        /// A null property name in PropertyChangedEventArgs means every property may have changed,
        /// so bound listeners re-read all of them. This is useful after notifications were
        /// suspended.
        /// </summary>
        public void NotifyChange()
        {
            RaisePropertyChanged(null);
        }
    }
}
