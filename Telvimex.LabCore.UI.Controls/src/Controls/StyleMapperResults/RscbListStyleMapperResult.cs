/*
 * Adds no members; it behaves exactly like its base and differs only in its type.
 */
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbListStyleMapperResult : RscbContentControlStyleMapperResult
  {
    public RscbListStyleMapperResult(ContentControl contentControl) : base(contentControl)
    {
    }
  }
}
