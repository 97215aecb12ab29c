/*
 * Plain data class that holds one settable field name string and has no logic of its own.
 */
namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class Field
    {
        public string FieldName { get; set; }
    }
}
