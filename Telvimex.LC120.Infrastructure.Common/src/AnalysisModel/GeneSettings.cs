/*
 * Holds a gene's name and a removed flag, and raises PropertyChanged only when a value actually
 * changes. Clone builds the copy through the virtual CreateNewInstance factory, so a derived class
 * gets a copy of its own type, and then copies the shared fields.
 */
namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
	using System;
	using System.ComponentModel;

	using Telvimex.LC120.Infrastructure.Common.DataModel;

	public class GeneSettings : NotificationObject, ICloneable
	{
		/// <summary>
		/// Every new instance gets a fresh Guid, clones included, because Clone does not copy Id.
		/// </summary>
		private Guid id = Guid.NewGuid();
		private string geneName;
		private bool removed;

		public string GeneName
		{
			get
			{
				return geneName;
			}
			set
			{
				// Assigning the current value again raises no notification.
				if (value != geneName)
				{
					geneName = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("GeneName"));
				}
			}
		}

		public bool Removed
		{
			get
			{
				return removed;
			}
			set
			{
				if (value != removed)
				{
					removed = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Removed"));
				}
			}
		}

		public Guid Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Derived classes override CreateNewInstance rather than Clone's construction, so the cast
		/// here always matches the runtime type.
		/// </summary>
		public virtual object Clone()
		{
			GeneSettings result = (GeneSettings)this.CreateNewInstance();
			result.Removed = this.Removed;
			result.GeneName = this.GeneName;
			return result;
		}

		protected virtual object CreateNewInstance()
		{
			return new GeneSettings();
		}
	}
}
