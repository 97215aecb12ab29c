namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Has no access modifier, so it is internal to this assembly.
    /// </summary>
    interface IWeakEventHandler
    {
        /// <summary>
        /// Detaches the wrapped handler from its event.
        /// </summary>
        void RemoveHandler();
    }
}
