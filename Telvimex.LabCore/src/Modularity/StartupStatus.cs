namespace Telvimex.LabCore.Modularity
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Status which depending on context a startup operations shall continue or is already completed.
	/// </summary>
	[DataContract(Namespace = "http://schemas.labcore.example/labcore", Name = nameof(StartupStatus))]
	public enum StartupStatus
	{
		/// <summary>
		/// No startup status
		/// </summary>
		[EnumMember(Value = "0")]
		None,
		/// <summary>
		/// The process is still starting up
		/// </summary>
		[EnumMember(Value = "1")]
		StartingUp,

		/// <summary>
		/// The process failed to start up.
		/// </summary>
		[EnumMember(Value = "2")]
		StartupFailed,

		/// <summary>
		/// The process is started but the client may not be completely ready to use
		/// </summary>
		[EnumMember(Value = "3")]
		ServiceStartupCompleted,

		/// <summary>
		/// The client is completely ready to use
		/// </summary>
		[EnumMember(Value = "4")]
		ClientStartupCompleted,

		/// <summary>
		/// Same as <see cref="StartupFailed"/>.
		/// </summary>
		Failed = StartupFailed,

		/// <summary>
		/// Same as <see cref="ServiceStartupCompleted"/>: the start-up has finished.
		/// </summary>
		Completed = ServiceStartupCompleted
	}
}
