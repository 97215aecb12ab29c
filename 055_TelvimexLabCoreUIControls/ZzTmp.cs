namespace Telvimex.LabCore.UI.Controls.Dialog { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.LocalNavigationPresenter { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.NavigationPresenter { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.ViewModels.FilterBinding { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Controls.ToolBarArea { internal class ZzPlaceholder {} }
