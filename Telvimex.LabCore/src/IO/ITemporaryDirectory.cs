using System;
using System.IO;
using Telvimex.LabCore.Util;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Defines an interface for a temporary directory. At disposal the folder and all its
    /// content gets deleted.
    /// </summary>
    public interface ITemporaryDirectory : IDisposable
    {
        /// <summary>
        /// Gets the absolute path of the directory.
        /// </summary>
        string Path { get; }  
    }
}
