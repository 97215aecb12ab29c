/*
 * Event arguments carrying one BaseException, set in the constructor and read-only to subscribers
 * afterwards.
 */
namespace Telvimex.DP.CalcPack.Common.Exception
{
    using System;
    using System.Runtime.InteropServices;

    [Serializable, ComVisible(true)]
    public class BaseExceptionEventArgs : EventArgs
    {
        public BaseExceptionEventArgs(BaseException ex)
        {
            this.BaseException = ex;
        }

        public BaseException BaseException { get; private set; }


    }
}
