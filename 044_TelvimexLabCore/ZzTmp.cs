namespace Telvimex.LabCore.Async { internal class ZzPlaceholder {} }
