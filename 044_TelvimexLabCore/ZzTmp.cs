namespace Telvimex.LabCore.Async { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Common.Contracts { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.ComponentModel.Validation { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Extensions { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Globalization { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Ioc { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Resources { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Services { internal class ZzPlaceholder {} }
