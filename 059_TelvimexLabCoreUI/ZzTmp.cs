namespace Telvimex.LabCore.UI.Contracts.Tools { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Focus { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Internal { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Parameterization.Scss { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.Presentation { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.UI.ThemeManagement { internal class ZzPlaceholder {} }
