namespace Telvimex.DP.CalcPack.Common.IO
{
    /// <summary>
    /// Base of the handlers that load libraries either from a folder or from the global assembly
    /// cache.
    /// </summary>
    public abstract class LibraryHandler
    {
        protected LibraryHandler(string libraryDirectory, bool useGac)
        {
            this.LibraryDirectory = libraryDirectory;
            this.UseGac = useGac;
        }

        /// <summary>
        /// The folder searched for libraries when the GAC is not used.
        /// </summary>
        public string LibraryDirectory { get; private set; }

        public bool UseGac { get; private set; }
    }
}
