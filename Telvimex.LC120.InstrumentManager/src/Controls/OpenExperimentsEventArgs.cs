/*
 * Wraps a sequence of experiment files as event data; the constructor stores it unchecked, so a
 * null or empty sequence passes through as given.
 */
namespace Telvimex.LC120.InstrumentManager.Controls {
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class OpenExperimentsEventArgs : EventArgs {

        public OpenExperimentsEventArgs(IEnumerable<FileInfo> experimentFiles) {
            ExperimentFiles = experimentFiles;
        }


        /// <summary>
        /// The public setter lets any holder of these arguments replace the sequence after
        /// construction.
        /// </summary>
        public IEnumerable<FileInfo> ExperimentFiles { get; set; }
    }
}
