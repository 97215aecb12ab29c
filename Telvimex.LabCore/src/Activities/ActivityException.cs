using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;

namespace Telvimex.LabCore.Activities
{
    /// <summary>
    /// Exception to contain an error from an activity that is being run or managed
    /// </summary>
    [Serializable]
    public class ActivityException : Exception
    {
        /// <summary>
        /// The activity that was being run when the error occurred
        /// </summary>
        public IActivity ExecutingActivity { get; private set; }

        /// <summary>
        /// innerException must not be null, since its Message is read while building the base
        /// message; the text is formatted with the invariant culture.
        /// </summary>
        internal ActivityException(IActivity executingActivity, Exception innerException)
            : base(string.Format(CultureInfo.InvariantCulture, "An exception was returned by an activity: {0}", innerException.Message), innerException)
        {
            ExecutingActivity = executingActivity;
        }

        /// <summary>
        /// Leaves ExecutingActivity null, as no activity was running.
        /// </summary>
        internal ActivityException(Exception innerException)
            : base(string.Format(CultureInfo.InvariantCulture, "An exception occurred during activity management: {0}", innerException.Message), innerException)
        {
        }

        /// <summary>
        /// Standard serialization constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected ActivityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Standard object serialization method
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base exception data is written here, so ExecutingActivity is not serialized
            // and is null after deserialization.
            base.GetObjectData(info, context);
        }
    }
}
