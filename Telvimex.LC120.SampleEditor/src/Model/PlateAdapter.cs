using System;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// The plate of the experiment; its name is the plate id. Changes are announced before
    /// (so the editor can remember the old state for undo) and after they are made.
    /// </summary>
    public class PlateAdapter : IPlate, INotifyPropertyChanging, INotifyPropertyChanged
    {
        private readonly DimPlate plate;

        public PlateAdapter(DimPlate plate)
        {
            if (plate == null)
            {
                throw new ArgumentNullException("plate", "Argument can not be null.");
            }

            this.plate = plate;
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get
            {
                return this.plate.PlateId;
            }

            set
            {
                if ((this.plate.PlateId ?? string.Empty) != (value ?? string.Empty))
                {
                    if (this.PropertyChanging != null)
                    {
                        this.PropertyChanging(this, new PropertyChangingEventArgs("Name"));
                    }

                    this.SetName(value);
                }
            }
        }

        /// <summary>
        /// Gets the state to undo to: the plate id.
        /// </summary>
        public string CreateMemento()
        {
            return this.plate.PlateId;
        }

        /// <summary>
        /// Sets the plate id back, without announcing a change to undo.
        /// </summary>
        public void RestoreFromMemento(string plateId)
        {
            if ((this.plate.PlateId ?? string.Empty) != (plateId ?? string.Empty))
            {
                this.SetName(plateId);
            }
        }

        private void SetName(string value)
        {
            this.plate.PlateId = value;
            this.plate.LastEditDate = DateTime.Now;
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }
    }
}
