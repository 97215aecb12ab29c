/*
 * Empty abstract base that gives the context types a common type; it holds no state.
 */
#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public abstract class RscbContextBase
  {
  }
}

#pragma warning restore 1591
