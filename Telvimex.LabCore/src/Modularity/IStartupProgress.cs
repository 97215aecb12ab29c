namespace Telvimex.LabCore.Modularity
{
	/// <summary>
	/// Interface for progress feedback during startup sequence.
	/// </summary>
	public interface IStartupProgress
    {
		/// <summary>
		/// Gets the StartupStatus that has been set.
		/// </summary>
		StartupStatus Status { get; }

		/// <summary>
		/// Report a progress message which will be displayed during startup.
		/// </summary>
		/// <param name="message">The message to report to the end-user</param>
		void Report(IProgressMessage message);

		/// <summary>
		/// Report a progress message which will be displayed during startup and update the startup status.
		/// </summary>
		/// <param name="message">The message to report to the end-user</param>
		/// <param name="startupStatus">The startup status</param>
		void Report(IProgressMessage message, StartupStatus startupStatus);
    }
}
