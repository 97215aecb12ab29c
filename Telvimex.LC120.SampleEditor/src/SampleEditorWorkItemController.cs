/*
 * Connects the Sample Editor view to its parent experiment work item. Run subscribes to activation
 * events and creates the SampleView once. It then reads the module configuration and passes the
 * experiment's domain model, configuration service, categories and that configuration to the
 * view's presenter, and registers tab info for the view. Activation shows the view in the
 * workspace that Run stored, and CleanUp undoes Run by unsubscribing, closing, removing and
 * disposing the view. PrintPlate and ReportAsHtml call into the view, so they need Run to have
 * been called first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.SampleEditor.Properties;
using CABDevExpress.SmartPartInfos;
using log4net;

namespace Telvimex.LC120.SampleEditor
{
    /// <summary>
    /// A controller that handles all the view logic to show the
    /// views of the Sample Editor module that the application
    /// will load.
    /// </summary>
    class SampleEditorWorkItemController : WorkItemController, IReportProvider
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SampleEditorWorkItemController));

        /// <summary>
        /// Parent work item set by Run; it supplies the services and the controller data used to
        /// set up the view.
        /// </summary>
        private ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem;

        /// <summary>
        /// Either deserialized from the module's XML data or the empty default from
        /// CreateEmptyConfiguration; it is handed to the presenter in Run.
        /// </summary>
        private moduleData moduleConfiguration;

        /// <summary>
        /// Created at most once per controller: the null-coalescing assignment in Run keeps an
        /// existing view on a repeated call.
        /// </summary>
        private SampleView sampleView;

        /// <summary>
        /// Stored by Run and used by the activation handler and CleanUp, so neither works before
        /// Run.
        /// </summary>
        private IWorkspace workspace;

        /// <summary>
        /// Fully cleans up work item.
        /// </summary>
        public void CleanUp()
	    {
		    // Unsubscribing first means a later activation no longer tries to show a view that is
		    // about to be disposed.
		    WorkItem.Activated -= WorkItem_Activated;
		    WorkItem.Deactivated -= WorkItem_Deactivated;

		    workspace.Close(sampleView);
		    WorkItem.Items.Remove(sampleView);
            
		    sampleView.Dispose();
	    }

        public void PrintPlate()
        {
            sampleView.ShowPlatePrintPreview();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object is passed as parameter.")]
		public void Run(IWorkspace workspaceToRun)
		{
			// Run expects the parent to be a ControlledWorkItem<ExperimentWorkItemController>;
			// with any other parent the cast yields null and the service lookup below throws.
			experimentWorkItem = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;

			WorkItem.Activated += WorkItem_Activated;
			WorkItem.Deactivated += WorkItem_Deactivated;

			workspace = workspaceToRun;
			
            //create sample view if it does not exist
            sampleView = sampleView ?? WorkItem.SmartParts.AddNew<SampleView>();

            // get services
            IGlobalConfigurationService gcService = experimentWorkItem.Services.Get<IGlobalConfigurationService>();
            // A missing configuration service stops Run before the presenter is set up.
            if (gcService == null)
            {
                throw new InvalidOperationException("Can not get configuration service.");
            }

            // init module specific configuration
            InitModuleConfiguration(experimentWorkItem.Controller.GetModuleData("SampleEditor"));

            //setup experiment in view
            try
            {
                // Any exception from setup is logged and rethrown as an InvalidOperationException
                // that keeps the original as its inner exception.
                sampleView.MyPresenter.SetupExperiment(
                    experimentWorkItem.Controller.GetDomainModelContainer(),
                    gcService,
                    experimentWorkItem.Controller.GetAvailableCategories(),
                    moduleConfiguration);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw new InvalidOperationException("Unable to setup sample editor.", ex);
            }

			//show view
			XtraTabSmartPartInfo info = new XtraTabSmartPartInfo();
            info.Title = "Sample Editor";
			// Attaches the tab info, titled "Sample Editor", that the workspace uses when it shows
			// the view.
			WorkItem.RegisterSmartPartInfo(sampleView, info);
		}
        /// <summary>
        /// The empty configuration still has a non-null plateView, so code reading plate settings
        /// finds an object.
        /// </summary>
        private void CreateEmptyConfiguration()
        {
            moduleConfiguration = new moduleData();
            moduleConfiguration.plateView = new plateViewConfig();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Objects are properly disposed!")]
        private void InitModuleConfiguration(ModuleData rawConfiguration)
        {
            // Falls back to the empty configuration when the raw data is null, has no GeneralData,
            // or GeneralData is empty; otherwise only the first XML element is deserialized.
            if ((rawConfiguration == null) || (rawConfiguration.GeneralData == null) || (!rawConfiguration.GeneralData.Any()))
            {
                // load default configuration
                CreateEmptyConfiguration();
            }
            else
            {
                XmlSerializer serializer = new XmlSerializer(typeof(moduleData));
                StringReader stringreader = new StringReader(rawConfiguration.GeneralData.First().OuterXml);
                XmlTextReader reader = new XmlTextReader(stringreader);
                // With no resolver, external entities and DTD references in the module XML are not
                // fetched.
                reader.XmlResolver = null;

                try
                {
                    moduleConfiguration = (moduleData)serializer.Deserialize(reader);
                }
                catch (Exception ex)
                {
                    log.Error("Error while deserializing sample editor modul data.", ex);
                    // A deserialization failure is logged and replaced by the empty configuration,
                    // so Run continues instead of failing.
                    CreateEmptyConfiguration();
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            // Every activation of the work item shows the view again in the stored workspace.
            workspace.Show(sampleView);
        }

        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }

        #region IReportProvider Members

        public INavigationItem ReportAsHtml(string path, string name)
        {
            // Report generation is done by the view's presenter, so this needs Run to have created
            // the view.
            return sampleView.Presenter.ReportAsHtml(path, name);
        }

        #endregion

    }
}
