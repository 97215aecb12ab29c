namespace Telvimex.LabCore
{
  /// <summary>
  /// Callback to process results of asynchronous operations.
  /// </summary>
  /// <param name="result">Result of operation, including potential error.</param>
  public delegate void AsyncOperationCallback(AsyncOperationResult result);
}
