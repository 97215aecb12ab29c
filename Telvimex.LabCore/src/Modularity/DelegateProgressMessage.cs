/*
 * Progress message whose text comes from a caller-supplied function of the culture. GetMessage
 * calls that function each time, so text is produced on demand for the requested culture.
 */
using System;
using System.Globalization;

namespace Telvimex.LabCore.Modularity {
    using Message = Func<CultureInfo, string>;

    public class DelegateProgressMessage : IProgressMessage {
        private readonly Message message;

        public DelegateProgressMessage(Message message) {
            Guard.ArgumentIsNotNull(message, "message");

            this.message = message;
        }

        #region IProgressMessage Members

        public string GetMessage(CultureInfo cultureInfo) { return message(cultureInfo); }

        #endregion
    }
}
