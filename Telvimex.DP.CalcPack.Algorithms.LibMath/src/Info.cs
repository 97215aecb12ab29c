/*
 * Reports the identity of the assembly containing this class through reflection: its full display
 * name, its simple name and its version.
 */
using System.Reflection;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public static class Info
	{
		public static string FullName()
		{
			return Assembly.GetExecutingAssembly().FullName;
		}

		public static string Name()
		{
			return Assembly.GetExecutingAssembly().GetName().Name;
		}

		public static System.Version Version()
		{
			return Assembly.GetExecutingAssembly().GetName().Version;
		}
	}
}
