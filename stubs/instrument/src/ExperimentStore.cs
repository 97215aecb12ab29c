// Stand-in for the instrument's experiment storage, written for this project: the experiment
// files the instrument holds are the files of one folder on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace InstrumentStandIn
{
    /// <summary>An experiment file held by the instrument.</summary>
    public class StoredExperiment
    {
        public string Id { get; set; }

        /// <summary>File name without extension, as the instrument lists it.</summary>
        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsProcessed { get; set; }

        public long Size { get; set; }

        public DateTime Modified { get; set; }
    }

    /// <summary>
    /// The experiment files in a folder: unprocessed experiments (*.lc96u) and processed ones
    /// (*.lc96p). An experiment's id is derived from its file name, so it stays the same across
    /// restarts of the stand-in.
    /// </summary>
    public class ExperimentStore
    {
        public const string UnprocessedExtension = ".lc96u";
        public const string ProcessedExtension = ".lc96p";

        private readonly string folder;
        private readonly object sync = new object();

        public ExperimentStore(string folder)
        {
            this.folder = System.IO.Path.GetFullPath(folder);
            Directory.CreateDirectory(this.folder);
        }

        public string Folder
        {
            get { return folder; }
        }

        public IList<StoredExperiment> List()
        {
            lock (sync)
            {
                return Directory.GetFiles(folder)
                    .Where(IsExperimentFile)
                    .Select(ToExperiment)
                    .OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        public StoredExperiment Find(string id)
        {
            return List().FirstOrDefault(e => e.Id == id);
        }

        public byte[] Read(StoredExperiment experiment)
        {
            lock (sync)
            {
                return File.ReadAllBytes(experiment.Path);
            }
        }

        /// <summary>Stores an uploaded file; refuses names that are no experiment file or already held.</summary>
        public StoredExperiment Save(string fileName, byte[] content, out string error)
        {
            error = null;
            string name = System.IO.Path.GetFileName(fileName ?? string.Empty);
            if (!IsExperimentFile(name))
            {
                error = string.Format("'{0}' is not an experiment file.", name);
                return null;
            }

            lock (sync)
            {
                string baseName = System.IO.Path.GetFileNameWithoutExtension(name);
                if (List().Any(e => string.Equals(e.Name, baseName, StringComparison.OrdinalIgnoreCase)))
                {
                    error = string.Format("An experiment named '{0}' already exists.", baseName);
                    return null;
                }

                string path = System.IO.Path.Combine(folder, name);
                File.WriteAllBytes(path, content);
                return ToExperiment(path);
            }
        }

        public void Delete(StoredExperiment experiment)
        {
            lock (sync)
            {
                File.Delete(experiment.Path);
            }
        }

        private static bool IsExperimentFile(string path)
        {
            string extension = System.IO.Path.GetExtension(path);
            return string.Equals(extension, UnprocessedExtension, StringComparison.OrdinalIgnoreCase)
                || string.Equals(extension, ProcessedExtension, StringComparison.OrdinalIgnoreCase);
        }

        private static StoredExperiment ToExperiment(string path)
        {
            var info = new FileInfo(path);
            return new StoredExperiment
            {
                Id = IdOf(info.Name),
                Name = System.IO.Path.GetFileNameWithoutExtension(info.Name),
                Path = info.FullName,
                IsProcessed = string.Equals(info.Extension, ProcessedExtension, StringComparison.OrdinalIgnoreCase),
                Size = info.Length,
                Modified = info.LastWriteTime
            };
        }

        private static string IdOf(string fileName)
        {
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(fileName.ToUpperInvariant()));
                return string.Concat(hash.Take(8).Select(b => b.ToString("x2")));
            }
        }
    }
}
