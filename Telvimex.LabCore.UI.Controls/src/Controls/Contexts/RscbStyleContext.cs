/*
 * Context holding a style looked up by name through ResourceTools once, in the constructor; the
 * private setter keeps it fixed afterwards.
 */
using System.Windows;
using Telvimex.LabCore.UI.Controls.Tools;

#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public class RscbStyleContext<T> : RscbContextBase
  {
    public RscbStyleContext(string styleName)
    {
      Style = ResourceTools.GetStyleResource(styleName);
    }

    public Style Style { get; private set; }
  }
}

#pragma warning restore 1591
