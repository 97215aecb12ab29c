using Telvimex.LabCore.UI.Navigation;

using System;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Navigation
{
    /// <summary>
    /// 	Defines navigation parameters used by <c>NavigateTo</c> attached behavior.
    /// </summary>
    /// 
    public class ControlNavigationArgs
    {
        #region private fields

        /// <summary>
        /// Never null after construction; the constructor rejects null.
        /// </summary>
        private readonly RequestData requestData;

        #endregion private fields

        /// <summary>
        ///  Initializes a new instance of the <see cref="ControlNavigationArgs"/> class.
        ///  The <see cref="ControlNavigationArgs"/> object is used as dependency property value.
        /// </summary>
        /// <param name="requestData">
        ///  The navigation request data to be processed by a controller.
        /// </param>
        public ControlNavigationArgs(RequestData requestData)
        {
            Guard.ArgumentIsNotNull(requestData, () => requestData);

            this.requestData = requestData;
        }

        #region public properties

        /// <summary>
        /// 	Gets the request data to be processed by a controller.
        /// 	The <see cref="RequestData"/> object contains information about the target model and controller and operation and context.
        /// </summary>
        public RequestData RequestData
        {
            get
            {
                return requestData;
            }
        }

        /// <summary>
        /// 	Gets or sets the service provider to be used when instanciating the controller. This may be <c>null</c>.
        /// </summary>
        public IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// 	Gets or sets the screen where the business model errors are displayed.
        /// </summary>
        public FrameworkElement ErrorTarget { get; set; }

        /// <summary>
        /// Carried through to the navigation handler unchanged; this class attaches no behaviour to
        /// it.
        /// </summary>
        public bool RestoreChild { get; set; }

        /// <summary>
        /// Optional callback receiving the navigation outcome; may be null.
        /// </summary>
        public Action<Telvimex.LabCore.UI.Navigation.ResponseStatus> CompletedAction { get; set; }
        
        #endregion
    }
}
