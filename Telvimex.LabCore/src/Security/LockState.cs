/*
 * Two-state lock flag; Unlocked is zero and therefore the default value.
 */
namespace Telvimex.LabCore.Security {
    public enum LockState {
        Unlocked,
        Locked
    }
}
