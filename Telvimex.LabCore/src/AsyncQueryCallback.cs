namespace Telvimex.LabCore
{
  /// <summary>
  /// Callback to process results of asynchronous queries.
  /// </summary>
  /// <typeparam name="T">Type of expected result.</typeparam>
  /// <param name="result">Result of operation, including potential error.</param>
  public delegate void AsyncQueryCallback<T>(AsyncQueryResult<T> result);
}
