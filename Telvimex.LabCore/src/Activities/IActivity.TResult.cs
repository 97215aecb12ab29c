namespace Telvimex.LabCore.Activities
{
    /// <summary>
    /// Provides the asynchronous execution and retrieval of computational results.
    /// </summary>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    public interface IActivity<out TResult> : IActivity
    {
        /// <summary>
        /// Retrieves the result of the activity.
        /// </summary>
        /// <value>The activity result.</value>
        TResult Result { get; }
    }
}
