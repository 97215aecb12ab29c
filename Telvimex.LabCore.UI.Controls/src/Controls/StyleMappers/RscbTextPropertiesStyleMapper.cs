/*
 * Style mapper with no behavior of its own; it only hands a fixed set of text properties to the
 * base mapper through its constructor.
 */
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using System.Windows;
using System.Xml.XPath;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTextPropertiesStyleMapper : RscbStyleMapperBase
    {
        public RscbTextPropertiesStyleMapper(RscbTextPropertiesContext textProperties) :
            base(textProperties)
        { }
    }
}
