/*
 * Exposes one read-write flag that marks whether state is dirty.
 */
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IDirtyStateManager
	{
		bool IsDirty { get; set; }
	}
}
