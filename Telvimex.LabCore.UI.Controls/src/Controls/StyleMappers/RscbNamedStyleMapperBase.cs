/*
 * Style mapper base that resolves a named Style resource once, at construction. It can also store
 * text properties for the base class to push onto the context stack. The parameterless constructor
 * leaves Style null.
 */
using System.Windows;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
  public abstract class RscbNamedStyleMapperBase : RscbStyleMapperBase
  {
    protected RscbNamedStyleMapperBase()
    {
    }

    protected RscbNamedStyleMapperBase(string styleName)
    {
      Style = ResourceTools.GetStyleResource(styleName);
    }

    protected RscbNamedStyleMapperBase(string styleName, RscbTextPropertiesContext textProperties)
      : this(styleName)
    {
      TextProperties = textProperties;
    }

    public Style Style { get; private set; }
  }
}
