/*
 * A disposable impersonation scope that carries state and has an Undo operation.
 */
using System;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IImpersonationContext:IDisposable
	{
		object State { get; set; }
		void Undo();
	}
}
