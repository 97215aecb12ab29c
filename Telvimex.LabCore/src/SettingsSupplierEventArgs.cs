using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Tells the listeners of a settings supplier whether it can write now.
    /// </summary>
    public class SettingsSupplierEventArgs : EventArgs
    {
        public SettingsSupplierEventArgs(bool canWrite)
        {
            CanWrite = canWrite;
        }

        public bool CanWrite { get; private set; }
    }
}
