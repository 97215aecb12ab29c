namespace Telvimex.LabCore.Modularity
{
	using System;

	/// <summary>
	/// This interface can be used by clients to implement custom UIs for modules startup behavior.
	/// </summary>
	public interface INotifyStartupProgress
	{
		/// <summary>
		/// Fires whenever a new report is available by an hosted module.
		/// </summary>
		event EventHandler<StartupProgressEventArgs> StartupProgressUpdated;
	}
}
