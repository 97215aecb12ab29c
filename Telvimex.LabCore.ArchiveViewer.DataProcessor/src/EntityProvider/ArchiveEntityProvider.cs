/*
 * Reads archived entities of type T out of the part files of archive packages, with subclasses
 * supplying the read strategy and the export, and loading the XSD text through LoadSchema. Both
 * read methods build the part file path as LocationFolder combined with "ArchiveName.partN". They
 * then open that file with the shared PackageManager, get a named package part as a stream and
 * pass it to ReadStrategy with the lookup ids and Schema. The package is closed afterwards.
 * GetEntities groups its indexes first, so each part file is opened once and each named file in it
 * is read once.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using Contracts;
    using Contracts.DataProcessor;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;

    public abstract class ArchiveEntityProvider<T> : IArchiveEntityProvider<T>
    {
        private readonly IFileSystemAdapter adapter;
        private readonly ITracer tracer;

        protected DataProcessorCharacteristics DataProcessorCharacteristics { get; set; }

        protected IPackageManager PackageManager { get; set; }

        /// <summary>
        /// Parses one or many entities out of an opened package part stream; each subclass must
        /// provide it.
        /// </summary>
        protected abstract IReadEntityStrategy<T> ReadStrategy { get; set; }

        /// <summary>
        /// XSD text given to the read strategy; GetEntity and GetEntities check it with Guard
        /// before any file is opened.
        /// </summary>
        protected string Schema { get; set; }

        protected ArchiveEntityProvider(IPackageManager packageManager, IFileSystemAdapter adapter, ITracer tracer)
        {
            Guard.ArgumentIsNotNull(packageManager, () => packageManager);
            Guard.ArgumentIsNotNull(adapter, () => adapter);
            Guard.ArgumentIsNotNull(tracer, () => tracer);

            PackageManager = packageManager;
            this.adapter = adapter;
            this.tracer = tracer;
        }

        public abstract void ExportReport(IEnumerable<T> entities, string exportPath);

        public virtual T GetEntity(ArchiveIndex index)
        {
            Guard.ArgumentIsNotNull(index, () => index);
            Guard.ArgumentIsNotNull(Schema, () => Schema);

            // ArchiveName "run" with PartNumber 2 gives "run.part2", which is then combined with
            // LocationFolder.
            var partFileName = string.Format(CultureInfo.InvariantCulture, "{0}.part{1}", index.ArchivePackage.Metadata.ArchiveName, index.PartNumber);
            var partFilePath = Path.Combine(index.ArchivePackage.LocationFolder, partFileName);

            try
            {
                // OpenPackage is inside the try, so ClosePackage in finally runs even when
                // opening, getting the part or reading fails.
                PackageManager.OpenPackage(partFilePath, FileAccess.Read);
                // The part stream is disposed before the package is closed, because the using ends
                // inside the try.
                using (var requestedPart = PackageManager.GetPackagePart(index.FileName))
                {
                    return ReadStrategy.ReadEntity(requestedPart, index.LookupId, Schema);
                }
            }
            finally
            {
                PackageManager.ClosePackage();
            }
        }

        public IEnumerable<T> GetEntities(IEnumerable<ArchiveIndex> indexes)
        {
            Guard.ArgumentIsNotNull(indexes, () => indexes);
            Guard.ArgumentEntriesNotNull(indexes, "indexes");
            Guard.ArgumentIsNotNull(Schema, () => Schema);

            // Keys are part file path, then file name inside the part, then the indexes read from
            // that file.
            var partToEntity = new Dictionary<string, Dictionary<string, List<ArchiveIndex>>>();
            // Duplicate indexes are all kept, so the same lookup id can reach ReadEntities more
            // than once.
            foreach (var index in indexes)
            {
                var partFileName = Path.Combine(index.ArchivePackage.LocationFolder, string.Format(CultureInfo.InvariantCulture, "{0}.part{1}", index.ArchivePackage.Metadata.ArchiveName, index.PartNumber));
                // The first index seen for a part file creates both the file map and its index
                // list.
                if (!partToEntity.ContainsKey(partFileName))
                {
                    var fileEntities = new Dictionary<string, List<ArchiveIndex>>();
                    var entityIndexes = new List<ArchiveIndex>();
                    entityIndexes.Add(index);
                    fileEntities.Add(index.FileName, entityIndexes);
                    partToEntity.Add(partFileName, fileEntities);
                }
                else
                {
                    var fileEntities = partToEntity[partFileName];
                    if (fileEntities.ContainsKey(index.FileName))
                    {
                        var entityIndexes = fileEntities[index.FileName];
                        entityIndexes.Add(index);
                        fileEntities[index.FileName] = entityIndexes;
                        partToEntity[partFileName] = fileEntities;
                    }
                    else
                    {
                        // A new file name inside an already known part file gets its own list.
                        var entityIndexes = new List<ArchiveIndex>();
                        entityIndexes.Add(index);
                        fileEntities[index.FileName] = entityIndexes;
                    }
                }
            }

            var result = new List<T>();
            // Results come out grouped by part file and file name, not in input order: indexes A
            // in part 1, B in part 2 and C in part 1 yield A and C before B.
            foreach (var part in partToEntity)
            {
                var fileEntities = part.Value;
                // All indexes grouped under one part share the same part file path, which is the key.
                var partFilePath = part.Key;
                // Opened before the try, so if OpenPackage throws, ClosePackage is not called for
                // this part.
                PackageManager.OpenPackage(partFilePath, FileAccess.Read);
                try
                {
                    foreach (var entity in fileEntities)
                    {
                        using (var requestedPart = PackageManager.GetPackagePart(entity.Key))
                        {
                            var ids = new List<string>();

                            foreach (var archiveIndex in entity.Value)
                            {
                                ids.Add(archiveIndex.LookupId);
                            }

                            // ToList runs the read while the part stream is still open, before the
                            // using disposes it.
                            result.AddRange(ReadStrategy.ReadEntities(requestedPart, ids, Schema).ToList());
                        }
                    }
                }
                finally
                {
                    PackageManager.ClosePackage();
                }
            }

            return result;
        }

        /// <summary>
        /// A missing file is only traced and Schema keeps its earlier value, so the read methods
        /// still fail their Schema check if it was never loaded.
        /// </summary>
        protected void LoadSchema(string schemaFileName)
        {
            if (!adapter.FileExists(schemaFileName))
            {
                tracer.Debug(@"XSD file does not exist: " + schemaFileName);
                return;
            }

            Schema = adapter.ReadAllText(schemaFileName);
        }
    }
}
