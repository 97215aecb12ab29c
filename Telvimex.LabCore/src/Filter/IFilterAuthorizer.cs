namespace Telvimex.LabCore.Filter
{
	/// <summary>
	/// FilterAuthorizer interface that exposes to know if global fitler view can be modified
	/// </summary>
    public interface IFilterAuthorizer
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="FilterAuthorizer"/> can modify global views.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can modify global views; otherwise, <c>false</c>.
        /// </value>
         bool CanModifyGlobalViews { get; }
    }
}
