/*
 * A tab workspace that raises HeaderRightClick with the clicked page when a page header is
 * right-clicked. It also clears the selected page once the last page is removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace Telvimex.LC120.Infrastructure.Common.Controls
{
	public class HeaderClickEventArgs : EventArgs
	{
		public HeaderClickEventArgs(XtraTabPage page)
		{
			Page = page;
		}

		public XtraTabPage Page { get; set; }
	}

	public class TabWorkspace : XtraTabWorkspace
	{
		public event EventHandler<HeaderClickEventArgs> HeaderRightClick;

		public Image AddNewTabImage { get; set; }

		protected override void OnCreateControl()
		{
			// The handler is attached on control creation.
			MouseUp += TabWorkspace_MouseUp;

			base.OnCreateControl();
		}

		protected override void OnTabPageRemoved(XtraTabPage page)
		{
			// Clears a selection left pointing at a removed page when no pages remain.
			if(TabPages.Count == 0 && SelectedTabPage != null)
			{
				SelectedTabPage = null;
			}
			base.OnTabPageRemoved(page);
		}

		private void TabWorkspace_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				XtraTabHitInfo hitInfo = CalcHitInfo(e.Location);
				if(hitInfo.HitTest == XtraTabHitTest.PageHeader && HeaderRightClick != null)
				{
					HeaderRightClick(this, new HeaderClickEventArgs(hitInfo.Page));
				}
			}
		}
	}
}
