/*
 * Trace categories valued zero to four in declared order; Debug is the default value.
 */
namespace Telvimex.LabCore.Tracing {
    public enum Category {
        Debug,
        Information,
        Warning,
        Error,
        Off
    }
}
