using System;
using System.Collections.Generic;
using System.IO;

namespace Telvimex.LC120.InstrumentManagerModule.Interface
{
  /// <summary>
  /// The event arguments for the event fired to request opening one ore more
  /// experiments
  /// </summary>
  public class OpenExperiementsFromInstrumentManagerEventArgs : EventArgs
  {
    /// <summary>
    /// Constructor taking a list of experiment files
    /// </summary>
    /// <param name="experimentFiles">The experiment files</param>
    public OpenExperiementsFromInstrumentManagerEventArgs(IEnumerable<FileInfo> experimentFiles)
    {
      // The sequence is stored as given, with no copy, null check or enumeration, so a lazy query
      // runs again each time a handler enumerates it.
      ExperimentFiles = experimentFiles;
    }

    /// <summary>
    /// Gets the experiment files to open.
    /// </summary>
    public IEnumerable<FileInfo> ExperimentFiles
    {
      // A public setter lets any handler replace the file list before later handlers see it.
      get;
      set;
    }
  }
}
