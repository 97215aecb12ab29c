namespace Telvimex.LC120.InstrumentManager.Model
{
	using System;

	/// <summary>
	/// Implementation of the experiment file
	/// </summary>
	public class ExperimentFile : Interfaces.IExperimentFile
	{
		/// <summary>
		/// Field for Id
		/// </summary>
		private string id;

		/// <summary>
		/// Initializes a new instance of the ExperimentFile class.
		/// </summary>
		public ExperimentFile()
		{
			// Each new file gets a GUID string, so two files created this way never share an Id.
			this.id = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Initializes a new instance of the ExperimentFile class.
		/// </summary>
		/// <param name="id">id of the file</param>
		public ExperimentFile(string id)
		{
			// The Id is stored as given, with no check. Null or duplicate values are kept as they
			// are.
			this.id = id;
		}

		/// <summary>
		/// Gets the file Id
		/// </summary>
		public string Id
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets or sets Experiment modified date
		/// </summary>
		public Nullable<DateTime> ModifiedDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Name of the file
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the size of the file
		/// </summary>
		public Nullable<int> Size
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the status of the experiment that the file reprensent
		/// </summary>
		public Nullable<ExperimentStatus> Status
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the storage type
		/// </summary>
		public StorageType Storage
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the state of synchronization.
		/// </summary>
		public SyncState SynchronizationState
		{
			get;
			set;
		}
	}
}
