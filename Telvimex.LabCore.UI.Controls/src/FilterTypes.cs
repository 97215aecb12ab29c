using System;
using System.ComponentModel;
using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.UI.Controls
{
    /// <summary>Tells a filter criterion is about to be added or removed; Cancel stops it.</summary>
    public class FilterCriteriaChangingEventArgs : CancelEventArgs
    {
        public FilterCriteriaChangingEventArgs(FilterCriteriaChangingAction action)
        {
            Action = action;
        }

        public FilterCriteriaChangingAction Action { get; private set; }

        /// <summary>The criterion concerned; on adding, a handler may supply the one to add.</summary>
        public Operation FilterOperation { get; set; }
    }

    /// <summary>Tells a filter criterion was added, removed or updated.</summary>
    public class FilterCriteriaChangedEventArgs : EventArgs
    {
        public FilterCriteriaChangedEventArgs(FilterCriteriaChangedAction action)
        {
            Action = action;
        }

        public FilterCriteriaChangedAction Action { get; private set; }

        public Operation FilterOperation { get; set; }
    }
}

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>Loads the data that meets the given filter criteria.</summary>
    public delegate void GetData(FilterCriteria filterCriteria);

    /// <summary>An entry of a grouped combo box list: the text shown, what it stands for and the group it is listed under.</summary>
    public class TelvimexComboBoxGroupItem : INotifyPropertyChanged
    {
        private string displayText;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayText
        {
            get { return displayText; }
            set
            {
                if (displayText != value)
                {
                    displayText = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("DisplayText"));
                    }
                }
            }
        }

        public object Identifier { get; set; }

        public object GroupKey { get; set; }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
