/*
 * Minimal INotifyPropertyChanged base with two protected raisers: one takes prebuilt event args
 * and one builds them from a property name. Both do nothing when no handler is attached.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
	public class NotificationObject : INotifyPropertyChanged 
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Utility method.")]
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
	}
}
