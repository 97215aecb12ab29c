/*
 * Turns an element that has a data-source attribute into a hardware-locator entry in the
 * related-links context instead of inline content. The attribute must be non-empty and a
 * related-links context must be on the stack. When both hold, a link with the hardware-location
 * icon is added, and its command raises the ActivateHardwareLocator action with the data source as
 * parameter. An ignore result then replaces the base content. In every other case the base result
 * is returned unchanged.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
  public class RscbHyperlinkHardwareLocatorStyleMapper : RscbHardwareLocatorBaseStyleMapper
  {
    public RscbHyperlinkHardwareLocatorStyleMapper( string styleName )
      : base( styleName )
    { }

    protected override StyleMapperResults.RscbStyleMapperResultBase DoCreateContent( XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
    {
      Guard.ArgumentIsNotNull( contextStack, () => contextStack );

      var baseContent = base.DoCreateContent( node, contextStack, structuredContentBox, container );

      var element = node as XElement;
      if( element != null )
      {
        string dataSource = element.GetAttribute( "data-source" );
        if( !string.IsNullOrEmpty( dataSource ) )
        {
          // Without a related-links context nothing is collected, and the base content stands.
          var relatedLinks = contextStack.DeepPeek<RscbRelatedLinksPermanentContext>();
          if( relatedLinks != null )
          {
            var actionCommand = new DelegateCommand( () => structuredContentBox.TriggerContentActionOccurredCommand( new ContentActionEventArgs
                                                         (
                                                            actionType: ActivateHardwareLocatorContextIdentifier,
                                                            actionParameter: dataSource
                                                         ) ) );

            // An element with empty text, such as one with only a data-source attribute, gets the
            // generic no-title caption.
            string caption = string.IsNullOrEmpty( element.Value ) ? global::Telvimex.LabCore.UI.Controls.Resources.MediaNoTitleText : element.Value;

            relatedLinks.Links.Add( new Contexts.RscbRelatedLinkContext
             {
               Caption = caption,
               Path = dataSource,
               ActionCommand = actionCommand,
               IconStyle = MarkupExtensions.IconExtension.ProvideValue( CuiIcon.IconHwLocation ),
             } );

            // The ignore result takes the place of the base content, so the element shows only as
            // a related link.
            baseContent = new RscbIgnoreElementStyleMapperResult();
          }
        }
      }

      return baseContent;
    }
  }
}
