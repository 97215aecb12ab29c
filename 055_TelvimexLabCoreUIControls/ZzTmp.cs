namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers.Maps { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.Controls.TelvimexTables.Behaviors { internal class ZzPlaceholder {} }
