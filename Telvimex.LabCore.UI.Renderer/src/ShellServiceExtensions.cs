using Telvimex.LabCore.UI.Configuration;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Contains useful extensions for WPF-based shell service.
    /// </summary>
    public static class ShellServiceExtensions
    {
        /// <summary>
        /// Determines if the shell service is running in compact (embedded) mode.
        /// </summary>
        /// <param name="shellService">The shell service.</param>
        /// <returns><c>true</c> if the shell service is running in compact mode; otherwise <c>false</c>.</returns>
        /// <exception cref="Telvimex.LabCore.GuardException">Thrown if parameter <paramref name="shellService"/> is <c>null</c>.</exception>
        public static bool IsCompactTouchScreen(this IShellService shellService)
        {
            Guard.ArgumentIsNotNull(shellService, () => shellService);

            // The two modes are separate values of one property, so this returns false in every
            // other mode, including mouse/keyboard; it is not the negation of IsMouseKeyboard.
            return (shellService.InteractionMode == InteractionModeKind.CompactTouch);
        }

        /// <summary>
        /// Determines if the shell service is running in mouse/keyboard mode.
        /// </summary>
        /// <param name="shellService">The shell service.</param>
        /// <returns><c>true</c> if the shell service is running in mouse/keyboard mode; otherwise <c>false</c>.</returns>
        /// <exception cref="Telvimex.LabCore.GuardException">Thrown if parameter <paramref name="shellService"/> is <c>null</c>.</exception>
        public static bool IsMouseKeyboard(this IShellService shellService)
        {
            Guard.ArgumentIsNotNull(shellService, () => shellService);

            // Compared against a single mode only, so a shell in any other mode gets false here
            // even when it is not compact touch.
            return (shellService.InteractionMode == InteractionModeKind.MouseKeyboard);
        }
    }
}
