namespace Telvimex.LC120.RunEditor.Interface.ExperimentDefinition
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Program class for defining a cycling loop.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Program : INotifyPropertyChanged, ICloneable
    {
        private string nameField;
        private int numberOfCyclesField;
        private List<Step> stepsField;

        /// <summary>
        /// Constructor of program.
        /// </summary>
        public Program() : base()
        {
            this.nameField = string.Empty;
            this.stepsField = new List<Step>();
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occured if a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Actual trigger method for <c>PropertyChanged</c> event.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the name of the program.
        /// </summary>
        [DefaultValueAttribute("")]
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        /// <summary>
        /// Gets or sets the number of cycles.
        /// </summary>
        public int NumberOfCycles
        {
            get
            {
                return this.numberOfCyclesField;
            }
            set
            {
                this.numberOfCyclesField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NumberOfCycles"));
            }
        }

        /// <summary>
        /// Gets number of steps within the program.
        /// </summary>
        [XmlIgnore()]
        public int NumberOfSteps
        {
            get
            {
                int returnNumber = 0;
                if (this.stepsField != null)
                {
                    returnNumber = this.stepsField.Count;
                }

                return returnNumber;
            }
        }

        /// <summary>
        /// Gets or sets the steps within the program.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public Step[] Steps
        {
            get
            {
                return this.stepsField.ToArray();
            }
            set
            {
                this.stepsField = new List<Step>(value);
                OnPropertyChanged(new PropertyChangedEventArgs("Steps"));
            }
        }

        /// <summary>
        /// Adds a new step to the step list of the program.
        /// </summary>
        /// <param name="index">Index for adding new Step.</param>
        /// <param name="step">New step which shall be added to program step 
        /// list.</param>
        public void AddStep(int index, Step step)
        {
            this.stepsField.Insert(index, step);
        }

        /// <summary>
        /// Clears all steps from the steps field.
        /// </summary>
        public void ClearSteps()
        {
            this.stepsField.Clear();
        }

        /// <summary>
        /// Gets the index of a given step within the steps field.
        /// </summary>
        /// <param name="step">Step to find in step list.</param>
        /// <returns>The index of the specified step.</returns>
        public int IndexOfStep(Step step)
        {
            return this.stepsField.IndexOf(step);
        }

        /// <summary>
        /// Moves a specified step within the steps list.
        /// </summary>
        /// <param name="step">Step to move.</param>
        /// <param name="moveUp">Indicates the direction, if true then move up
        /// otherwise move down.</param>
        public void MoveStep(Step step, bool moveUp)
        {
            if (!this.stepsField.Contains(step))
            {
                return;
            }

            int index = this.stepsField.LastIndexOf(step);
            if ((index == 0 && moveUp != false) || (index == this.stepsField.Count - 1 && !moveUp))
            {
                return;
            }

            this.stepsField.RemoveAt(index);

            if (moveUp)
            {
                this.stepsField.Insert(index - 1, step);
            }
            else
            {
                this.stepsField.Insert(index + 1, step);
            }
        }

        /// <summary>
        /// Removes a given step from the step list.
        /// </summary>
        /// <param name="step">Step to remove.</param>
        public void RemoveStep(Step step)
        {
            if (this.stepsField.Contains(step))
            {
                this.stepsField.Remove(step);
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Deep copy of the program is returned.
        /// </summary>
        /// <remarks>
        /// Attention, was implemented to create a deep copy of the program!
        /// </remarks>
        public object Clone()
        {
            List<Step> tempStepList = new List<Step>(stepsField.Count);
            stepsField.ForEach(x => tempStepList.Add(x.Clone() as Step));

            return new Program
            {
                Name = this.nameField,
                NumberOfCycles = this.numberOfCyclesField,
                Steps = tempStepList.ToArray()
            };
        }
        #endregion ICloneable Members
    }
}
