namespace Telvimex.LabCore.UI.Controls.ControlServices { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.Controls.Media { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers.Maps { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.Controls.TelvimexTables.Behaviors { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.Themes { internal class ZzPlaceholder {} }
