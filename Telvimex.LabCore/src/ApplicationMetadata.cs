/*
 * Holds two freely settable strings, SystemId and Version, without validation or defaults.
 */
using System;

namespace Telvimex.LabCore
{
	public class ApplicationMetadata
	{
		public string SystemId { get; set; }
		public string Version { get; set; }
	}
}
