/*
 * Keeps a read-only list of recently opened file paths, changed through Add and Remove and
 * persisted by Save.
 */
using System;
using System.Collections.ObjectModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IRecentlyOpenedFilesService
	{
		/// <summary>
		/// Subscribers use this to refresh when the list changes.
		/// </summary>
		event EventHandler RecentlyOpenFilesChanged;

		ReadOnlyCollection<string> RecentlyOpenedFiles { get; }

		void Add(string filePath);

		void Remove(string filePath);

		void Save();
	}
}
