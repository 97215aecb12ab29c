namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;

	using Contracts;
	using Contracts.DataProcessor;
	using Contracts.Filter;

	using Resources;

	using Telvimex.LabCore.Collections;

	/// <summary>
	/// Cretes an Overview.
	/// </summary>
	public class OverviewInfoCreator : IOverviewInfoCreator
	{
		/// <summary>
		/// The archive index searcher.
		/// </summary>
		private readonly IArchiveIndexSearcher archiveIndexSearcher;

		/// <summary>
		/// Initializes a new instance of the <see cref="OverviewInfoCreator"/> class.
		/// </summary>
		/// <param name="archiveIndexSearcher">The archive index searcher.</param>
		public OverviewInfoCreator(IArchiveIndexSearcher archiveIndexSearcher)
		{
			this.archiveIndexSearcher = archiveIndexSearcher;
		}

		/// <summary>
		/// Creates an Overview.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="archivePackages">The archive packages.</param>
		/// <param name="filter">The filter.</param>
		/// <param name="limitedElements">The limited elements.</param>
		/// <returns>
		/// The Overview info.
		/// </returns>
		public OverviewInfo GetOverviewInfo(
			DataProcessorCharacteristics dataProcessorCharacteristics,
			IEnumerable<ArchivePackage> archivePackages,
			ArchiveViewerFilter filter,
			int limitedElements)
		{
			// Every table step runs before the count and the column set are built; the count is
			// not limited by limitedElements, so it can exceed the number of rows in the table.
			DataTable table =
				this.GetDataTable(dataProcessorCharacteristics, archivePackages, filter, limitedElements);
			// Runs after the columns were renamed, so it finds the event time column only under
			// its display name.
			FormatDateInDataTable(table);
			int entitiesCounter = this.CountIndexEntities(dataProcessorCharacteristics, archivePackages, filter);
			IEnumerable<ColumnInformation> availableColumnInformation = GetCommonSmallestSetOfColumns(dataProcessorCharacteristics, archivePackages);

			return new OverviewInfo(table, entitiesCounter, availableColumnInformation);
		}

		public int CountIndexEntities(DataProcessorCharacteristics dataProcessorCharacteristics, ArchivePackage archivePackages, ArchiveViewerFilter filter)
		{
			return this.CountIndexEntities(dataProcessorCharacteristics, new List<ArchivePackage>() { archivePackages }, filter);
		}

		/// <summary>
		/// Formats the event time values of the table in the current culture.
		/// </summary>
		/// <param name="table">The table.</param>
		private static void FormatDateInDataTable(DataTable table)
		{
			// The rename in SetDataTableColumnsNames turns the creation date column into the event
			// time column; a table without that column is left as it is.
			if (table == null || !table.Columns.Contains(ColumnNames.EventTimeColumn))
			{
				return;
			}

			foreach (DataRow row in table.Rows)
			{
				try
				{
					object eventTime = row[ColumnNames.EventTimeColumn];
					row[ColumnNames.EventTimeColumn] = DateFormatHelper.Format(eventTime, CultureInfo.CurrentCulture);
				}
				catch (Exception)
				{
					// A value the helper cannot format becomes an empty string, so one bad row
					// does not stop the other rows from being formatted.
					row[ColumnNames.EventTimeColumn] = string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets a common set of columns informations.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="archivePackages">The archive packages.</param>
		/// <returns>
		/// A common set of columns information.
		/// </returns>
		private static IEnumerable<ColumnInformation> GetCommonSmallestSetOfColumns(
			DataProcessorCharacteristics dataProcessorCharacteristics, 
			IEnumerable<ArchivePackage> archivePackages)
		{
			IEnumerable<EntityInformation> entitiesList = archivePackages
				.SelectMany(
					x => x.Metadata.EntitiesInformation.Where(t => t.EntityType.Equals(dataProcessorCharacteristics.EntityType)));
			// With no matching entity in any package, every filter column is offered, since no
			// package narrows the set.
			if (entitiesList.IsEmpty())
			{
				return dataProcessorCharacteristics.ColumnFilter.Select(column => column);
			}

			// Aggregate without a seed keeps only the indexes present in every matching entity;
			// with one entity its own indexes are used unchanged.
			var commonIndexNames = entitiesList.Select(x => x.Indexes)
				.Aggregate((previousList, nextList) => previousList.Intersect(nextList).ToCollection())
				.Select(x => x.Name);
			var distinctFixedFields = ArchiveOverviewColumns.FixedFields.Select(f => f.IndexName);
			// Fixed fields are always added to the shared indexes; the result is then cut down to
			// the columns named in the column filter.
			var columnNames = commonIndexNames.Union(distinctFixedFields).Intersect(
					dataProcessorCharacteristics.ColumnFilter.Select(
						column =>
						column.IndexName));

			// Filters ColumnFilter itself, so the result keeps the order and the objects of the
			// column filter.
			return dataProcessorCharacteristics.ColumnFilter.Where(dcc => columnNames.Contains(dcc.IndexName));
		}

		/// <summary>
		/// Counts the index entities.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="archivePackages">The archive packages.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>
		/// Total index entities.
		/// </returns>
		private int CountIndexEntities(DataProcessorCharacteristics dataProcessorCharacteristics, IEnumerable<ArchivePackage> archivePackages, ArchiveViewerFilter filter)
		{
			Guard.ArgumentIsNotNull(filter, () => filter);
			var entitiesCounter = 0;

			// If the filter cannot match this data processor, no package is searched and the count
			// stays zero.
			if (DataProcessorMayHaveEntities(dataProcessorCharacteristics, filter))
			{
				foreach (var archivePackage in archivePackages)
				{
					EntityInformation entityInformation = GetEntityInformation(dataProcessorCharacteristics, archivePackage);
					if (entityInformation == null)
					{
						// A package that holds no entity of this type adds nothing to the total.
						continue;
					}

					var entityCounter = this.archiveIndexSearcher.CountIndexEntities(
						archivePackage,
						entityInformation.TableName,
						filter.WhereContent(entityInformation.Indexes.Select(x => x.Name), dataProcessorCharacteristics.SearchMetadata));
					entitiesCounter += entityCounter;
				}
			}

			return entitiesCounter;
		}

		/// <summary>
		/// Gets the empty data table.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">
		/// The data processor characteristics.
		/// </param>
		/// <returns>
		/// A DataTable.
		/// </returns>
		private static DataTable GetEmptyDataTable(DataProcessorCharacteristics dataProcessorCharacteristics)
		{
			var dataTable = new DataTable { Locale = CultureInfo.InvariantCulture };
			foreach (ColumnInformation column in dataProcessorCharacteristics.ColumnInformation)
			{
				// Columns are named by display name here, while merged tables are renamed from
				// index names later; both paths end with display names.
				dataTable.Columns.Add(column.DisplayName);;
			}

			return dataTable;
		}

		/// <summary>
		/// Gets the data table.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="archivePackages">The archive packages.</param>
		/// <param name="filter">The filter.</param>
		/// <param name="limitedElements">The limited elements.</param>
		/// <returns>
		/// A DataTable.
		/// </returns>
		private DataTable GetDataTable(DataProcessorCharacteristics dataProcessorCharacteristics, IEnumerable<ArchivePackage> archivePackages, ArchiveViewerFilter filter, int limitedElements)
		{
			DataTable tabMergesArchives = null;

			if (archivePackages.IsEmpty())
			{
				tabMergesArchives = GetEmptyDataTable(dataProcessorCharacteristics);
			}
			else
			{
				// Merge adds rows and any new columns from each package table, so packages with
				// different index sets still produce one table; missing cells become DBNull.
				using (var table = new DataTable())
				{
					table.Locale = CultureInfo.InvariantCulture;
					foreach (ArchivePackage archivePackage in archivePackages)
					{
						DataTable packageTable = this.GetTableFromPackage(dataProcessorCharacteristics, archivePackage, filter, limitedElements);
						if (packageTable != null)
						{
							table.Merge(packageTable);
						}
					}

					// Renaming and reordering happen after the merge, because every package table
					// arrives with index names as its column names.
					SetDataTableColumnsNames(dataProcessorCharacteristics, table);
					tabMergesArchives = table;
				}

			}

			// The default newest-first order applies only when the user gave no sort; ToTable
			// copies the rows in the sorted view order.
			if (string.IsNullOrEmpty(filter.SortContent) && tabMergesArchives.Columns.Contains(ColumnNames.EventTimeColumn))
			{
				tabMergesArchives.DefaultView.Sort = ArchiveOverviewColumns.SortCreationDateColumnDescending;
				tabMergesArchives = tabMergesArchives.DefaultView.ToTable();
			}

			// Each package is already limited on its own, so with several packages the merged
			// table can hold up to limit times package count rows; this cuts it back to the
			// limit. Zero or less means no limit.
			if (limitedElements > 0 && tabMergesArchives.Rows.Count > limitedElements)
			{
				tabMergesArchives = tabMergesArchives.AsEnumerable().Take(limitedElements).CopyToDataTable();
			}

			return tabMergesArchives;
		}

		/// <summary>
		/// Gets the table with the entities of one archive package.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="archivePackage">The archive package.</param>
		/// <param name="filter">The filter.</param>
		/// <param name="limitedElements">The limited elements.</param>
		/// <returns>
		/// A DataTable, or null when the package holds no matching entity.
		/// </returns>
		private DataTable GetTableFromPackage(DataProcessorCharacteristics dataProcessorCharacteristics, ArchivePackage archivePackage, ArchiveViewerFilter filter, int limitedElements)
		{
			DataTable packageTable = null;
			EntityInformation entityInformation = GetEntityInformation(dataProcessorCharacteristics, archivePackage);

			if (entityInformation != null && DataProcessorMayHaveEntities(dataProcessorCharacteristics, filter))
			{
				packageTable = this.archiveIndexSearcher.GetIndexEntities(
					archivePackage,
					entityInformation.TableName,
					GetDataProcessorSpecificColumnsIndexName(dataProcessorCharacteristics),
					limitedElements,
					filter.WhereContent(entityInformation.Indexes.Select(x => x.Name), dataProcessorCharacteristics.SearchMetadata),
					filter.SortContent);

				// Archive name and location columns are added only to tables with rows, so an
				// empty package table does not add those columns to the merge.
				if (packageTable.Rows.Count > 0)
				{
					using (var archiveNameColumn = new DataColumn(ColumnNames.ArchiveNameColumn))
					{
						// DefaultValue fills the column for rows that already exist, so every row
						// carries its source package.
						archiveNameColumn.DefaultValue = archivePackage.Metadata.ArchiveName;
						packageTable.Columns.Add(archiveNameColumn);
					}

					using (var locationFolderColumn = new DataColumn(ColumnNames.LocationFolderColumn))
					{
						locationFolderColumn.DefaultValue = archivePackage.LocationFolder;
						packageTable.Columns.Add(locationFolderColumn);
					}
				}
			}

			return packageTable;
		}

		/// <summary>
		/// Gets all columns information.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">
		/// The data processor characteristics.
		/// </param>
		/// <returns>
		/// A distinct collection of columns.
		/// </returns>
		private static List<ColumnInformation> GetAllColumnsInformation(DataProcessorCharacteristics dataProcessorCharacteristics)
		{
			// Earlier sets win on equal index names, because DistinctBy keeps the first element it
			// sees.
			var availableColumns = dataProcessorCharacteristics.ColumnInformation.Union(ArchiveOverviewColumns.FixedFields).Union(dataProcessorCharacteristics.ColumnFilter);

			return availableColumns.DistinctBy(c => c.IndexName).ToList();
		}

		/// <summary>
		/// Gets the entities information.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="package">The package.</param>
		/// <returns>
		/// The entities information.
		/// </returns>
		private static EntityInformation GetEntityInformation(DataProcessorCharacteristics dataProcessorCharacteristics, ArchivePackage package)
		{
			return package.Metadata.EntitiesInformation.FirstOrDefault(x => x.EntityType.Equals(dataProcessorCharacteristics.EntityType));
		}

		/// <summary>
		/// Gets the data processor specific columns index name.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">
		/// The data processor characteristics.
		/// </param>
		/// <returns>Distinct array columns name .</returns>
		private static IEnumerable<string> GetDataProcessorSpecificColumnsIndexName(DataProcessorCharacteristics dataProcessorCharacteristics)
		{
			return dataProcessorCharacteristics.ColumnInformation.Union(dataProcessorCharacteristics.ColumnFilter).Select(column => column.IndexName).Distinct();
		}

		/// <summary>
		/// Sets the data table columns names.
		/// </summary>
		/// <param name="dataProcessorCharacteristics">
		/// The data processor characteristics.
		/// </param>
		/// <param name="dt">
		/// The DataTable.
		/// </param>
		private static void SetDataTableColumnsNames(DataProcessorCharacteristics dataProcessorCharacteristics, DataTable dt)
		{
			var columnsInformation = GetAllColumnsInformation(dataProcessorCharacteristics);
			// A creation date column is shown under the event time name, which the default sort
			// and the date formatting look for.
			columnsInformation = columnsInformation.Select(c => c.DisplayName == ColumnNames.CreationDateColumn ? new ColumnInformation(c.IndexName, ColumnNames.EventTimeColumn, c.DataType) : c).ToList();

			var ordinal = 0;
			for (var i = 0; i < columnsInformation.Count; i++)
			{
				ColumnInformation column = columnsInformation[i];
				if (dt.Columns.Contains(column.IndexName))
				{
					DataColumn dataColumn = dt.Columns[column.IndexName];
					dataColumn.ColumnName = column.DisplayName;
					// SetOrdinal uses the position among the columns found so far; an index that
					// is missing from the table is skipped and uses up no position.
					dataColumn.SetOrdinal(ordinal++);
				}
			}
		}

		/// <summary>
		/// Check when should show the archive content for the given filter
		/// </summary>
		/// <param name="dataProcessorCharacteristics">The data processor characteristics.</param>
		/// <param name="filter">The filter.</param>
		/// <returns><c>true</c> when the data processor may have matching entities.</returns>
		private static bool DataProcessorMayHaveEntities(DataProcessorCharacteristics dataProcessorCharacteristics, ArchiveViewerFilter filter)
		{
			var avalableIndexes = dataProcessorCharacteristics.ColumnInformation.Select(column => column.IndexName).ToList();
			// A search over exactly one column may match only when this data processor has that
			// index; a search over none or several columns, or any other filter criteria, always
			// may match.
			return filter.HasFilterCriteria || (filter.HasSearchFilter && (filter.SearchFilter.Columns.Count() == 0 || filter.SearchFilter.Columns.Count() > 1 || avalableIndexes.Contains(filter.SearchFilter.Columns.First())));
		}
	}
}
