/*
 * Holds one cached reporter entry: the assembly's full name and version, the reporter's name, and
 * the reporter instance; only the instance and full name can change after construction.
 */
using Telvimex.DP.CalcPack.Tools.Reporting.Interfaces;

namespace Telvimex.DP.CalcPack.Tools.Reporting.Control
{
	public class ReportingAssembly
	{
		public ReportingAssembly(string fullName, string name, string version,
            IReporter instance)
		{
			AssemblyFullName = fullName;
			Name = name;
			Version = version;
			Instance = instance;
		}

		public IReporter Instance { get; set; }
		public string AssemblyFullName { get; set; }
		public string Name { get; private set; }
		public string Version { get; private set; }
	}
}
