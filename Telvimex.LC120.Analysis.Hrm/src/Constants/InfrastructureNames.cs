/*
 * Declares four empty subclasses of the shared infrastructure name classes, so this module's
 * namespace exposes the inherited workspace, command, event topic and extension site names.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.Analysis.Hrm.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
	{
	}

    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
	{
	}
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
	{
    }

    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
	{
	}
}
