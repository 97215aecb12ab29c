/*
 * Connects the preferences dialog to its two editors: the constructor passes the user
 * configuration to the e-mail editor and subscribes both editors to the form's Closing event and
 * to the OK and Cancel clicks.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
	using System;
	using System.ComponentModel;
	using DevExpress.XtraEditors;
	using Telvimex.LC120.Infrastructure.Shell.Controls;

	public partial class Preferences : XtraForm
	{
	    private Interface.Services.IUserConfigurationService userConfigurationService;		

        /// <summary>
        /// Initializes a new instance of the <see cref="Preferences"/> class.
        /// </summary>
        public Preferences(Interface.Services.IUserConfigurationService userConfiguration)
		{
            // Must run first, because the editor and button fields used below are created here.
            InitializeComponent();
                   
            this.userConfigurationService = userConfiguration;

            this.creatorEmailEditor.UserConfiguration = userConfiguration;

            this.Closing += new CancelEventHandler(this.defaultDirectoryChooser.DefaultDirectoryChooserClosing);
            this.Closing += new CancelEventHandler(this.creatorEmailEditor.CreatorEmailEditorClosing);

            // Handlers run in the order added, so the directory chooser handles each click before
            // the e-mail editor.
            this.btnOk.Click += new EventHandler(this.defaultDirectoryChooser.BtnOkClick);
            this.btnOk.Click += new EventHandler(this.creatorEmailEditor.BtnOkClick);

            this.btnCancel.Click += new System.EventHandler(this.defaultDirectoryChooser.BtnCancelClick);
            this.btnCancel.Click += new System.EventHandler(this.creatorEmailEditor.BtnCancelClick);
        }
	}
}
