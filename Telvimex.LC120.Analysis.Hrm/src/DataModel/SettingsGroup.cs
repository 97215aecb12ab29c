using System;
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Common.DataModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    /// <summary>
    /// A group as the settings dialog lists it for renaming: the name it is to have and the names
    /// of the groups used on the plate that it stands for (one at first, more when the user merges
    /// groups by giving one the name of another).
    /// </summary>
    public class SettingsGroup : NotificationObject
    {
        private readonly List<string> originalNames = new List<string>();
        private string name;

        public SettingsGroup(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Group name cannot be null or empty.");
            }
            this.name = name;
            this.originalNames.Add(name);
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        public IEnumerable<string> OriginalNames
        {
            get { return this.originalNames; }
        }

        public void AddOriginalName(string originalName)
        {
            if (!this.originalNames.Contains(originalName))
            {
                this.originalNames.Add(originalName);
            }
        }
    }
}
