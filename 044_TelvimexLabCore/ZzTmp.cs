namespace Telvimex.LabCore.Async { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Extension { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Logging { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Parameterization { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Primitives { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.ServiceLocation { internal class ZzPlaceholder {} }
namespace Telvimex.LabCore.Filter.Properties { internal class ZzPlaceholder {} }
