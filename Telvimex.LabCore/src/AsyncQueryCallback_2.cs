namespace Telvimex.LabCore
{
  /// <summary>
  /// Callback to process results of asynchronous queries.
  /// </summary>
  /// <typeparam name="TCallback">Type of expected result.</typeparam>
  /// <typeparam name="TArg">Type of call argument.</typeparam>
  /// <param name="result">Result of operation, including potential error.</param>
  /// <param name="argument">Call argument.</param>
  public delegate void AsyncQueryCallback<TCallback,in TArg>(AsyncQueryResult<TCallback> result, TArg argument);
}
