/*
 * Contract that supplies UISessionRules through one parameterless getter method.
 */
namespace Telvimex.LabCore.Security {
    public interface IRulesSupplier {
        UISessionRules GetUISessionRules();
    }
}
