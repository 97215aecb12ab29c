using System;

namespace Telvimex.LabCore
{
  /// <summary>
  /// Result of an asynchronous operation.
  /// 
  /// In general, this class follows a single method paradigm and theh result is handled by a corresponding
  /// <see cref="AsyncOperationCallback"/>.
  /// The callback receives instance information on the state of the operation and a potential failure.
  /// Sub classes can extend the data transfer aspects.
  /// </summary>
  public class AsyncOperationResult
  {
    /// <summary>
    /// Instantiates a successful result
    /// </summary>
    public AsyncOperationResult()
    {
    }

    /// <summary>
    /// Instantiates a result encapsulating an error
    /// </summary>
    /// <param name="error">Encapsulated error</param>
    public AsyncOperationResult(Exception error)
    {
      // HasSucceeded and HasFailed depend only on this property, so passing null here makes a
      // success result, the same as the parameterless constructor. Cancellation sets no error
      // either: a canceled result reports HasSucceeded as true. Callers can tell it apart only by
      // checking its type, AsyncQueryCanceledResult or AsyncOperationCanceledResult.
      Error = error;
    }

    /// <summary>
    /// Returns an exception if the operation failed, otherwise null.
    /// </summary>
    /// <see cref="HasSucceeded"/>
    /// <see cref="HasFailed"/>
    public Exception Error { get; private set; }

    /// <summary>
    /// Evaluates if the operation has succeeded
    /// </summary>
    public bool HasSucceeded => Error == null;

    /// <summary>
    /// Evaluates if the operation has failed
    /// </summary>
    public bool HasFailed => Error != null;

    /// <summary>
    /// Predefined successful result for operations without additional information to transfer from the operation.
    /// In many cases, e.g. void operations, calls can use this instance.
    /// </summary>
    public static readonly AsyncOperationResult Success = new AsyncOperationResult();
  }

  /// <summary>
  /// Result of an asynchronous operation with query semantics.
  /// 
  /// Queries are non-destructive operations usually retrieving data.
  /// In general, this class follows a single method paradigm and theh result is handled by a corresponding
  /// <see cref="AsyncQueryCallback{T}"/>.
  /// The callback receives instance information on the state of the operation and a potential failure.
  /// Sub classes can extend the data transfer aspects.
  /// </summary>
  /// <typeparam name="T">Type of encapsulates result</typeparam>
  public class AsyncQueryResult<T> : AsyncOperationResult
  {
    /// <summary>
    /// Instantiates a successful result with a value
    /// </summary>
    /// <param name="result">Encapsulated value</param>
    public AsyncQueryResult(T result) : this(result, null)
    {
    }

    /// <summary>
    /// Instantiates a result encapsulating an error
    /// </summary>
    /// <param name="result">Optional value, depending on the success of the operation</param>
    /// <param name="error">Potential error</param>
    public AsyncQueryResult(T result, Exception error) : base(error)
    {
      // Data is stored whether or not an error is given. On failure it holds whatever the caller
      // passed, often default(T), so callers should check HasFailed before reading it. A canceled
      // query always carries default(T), for example 0 for int or null for a reference type.
      Data = result;
    }

    /// <summary>
    /// Optional value, depending on the success of the operation
    /// </summary>
    public T Data { get; private set; }

    /// <summary>
    /// Implicit cast for results that just wrap an encapsulated result
    /// </summary>
    /// <param name="resultData">Result</param>
    /// <returns>Instance encapsulating result</returns>
    public static implicit operator AsyncQueryResult<T>(T resultData)
    {
      // The conversion always yields a success result, because the error stays null. When T is
      // Exception, an exception converted this way becomes Data, not Error, so HasFailed stays
      // false. A null value converts to a success result whose Data is null.
      return new AsyncQueryResult<T>(resultData);
    }
  }

  /// <summary>
  /// Specific context for a canceled asynchronous query
  /// </summary>
  /// <typeparam name="T">Type of void result, i.e. type of expected result</typeparam>
  public class AsyncQueryCanceledResult<T> : AsyncQueryResult<T>
  {
    /// <summary>
    /// Instantiates a canceled query result
    /// </summary>
    public AsyncQueryCanceledResult() : base(default(T)) { }
  }

  /// <summary>
  /// Specific context for a canceled asynchronous operation
  /// </summary>
  public class AsyncOperationCanceledResult : AsyncOperationResult
  {
    /// <summary>
    /// Instantiates a canceled operation result
    /// </summary>
    public AsyncOperationCanceledResult() : base() { }
  }

  /// <summary>
  /// Result of an asynchronous operation with query semantics and state tracking.
  /// 
  /// State is regularly used to encapsulate context of multiple asynchronous calls.
  /// Hence, queries are typically non-destructive operations usually retrieving data.
  /// In general, this class follows a single method paradigm and theh result is handled by a corresponding
  /// <see cref="AsyncQueryCallback{T, TState}"/>.
  /// The callback receives instance information on the state of the operation and a potential failure.
  /// Sub classes can extend the data transfer aspects.
  /// </summary>
  /// <typeparam name="T">Type of encapsulates result</typeparam>
  /// <typeparam name="TState">Type of encapsulates state</typeparam>
  public class StatefulAsyncQueryResult<T,TState> : AsyncQueryResult<T>
  {
    /// <summary>
    /// Instantiates a result
    /// </summary>
    /// <param name="result">Encapsulated value</param>
    /// <param name="state">Encapsulated state</param>
    /// <param name="error">Potential error</param>
    public StatefulAsyncQueryResult(T result, TState state, Exception error) : base(result,error)
    {
      // State is kept even when error is non-null. A callback can then match a failed result to
      // the call that produced it, as well as a successful one.
      State = state;
    }

    /// <summary>
    /// Instantiates a successful result
    /// </summary>
    /// <param name="result">Encapsulated value</param>
    /// <param name="state">Encapsulated state</param>
    public StatefulAsyncQueryResult(T result, TState state) : this(result,state,null)
    {
    }

    /// <summary>
    /// State associated with asynchronous operation and results
    /// </summary>
    public TState State { get; private set; }
  }

  /// <summary>
  /// Result of an asynchronous operation with operation semantics and state tracking.
  /// 
  /// State is regularly used to encapsulate context of multiple asynchronous calls.
  /// Hence, queries are typically non-destructive operations usually retrieving data.
  /// In general, this class follows a single method paradigm and theh result is handled by a corresponding
  /// <see cref="AsyncOperationCallback"/>.
  /// The callback receives instance information on the state of the operation and a potential failure.
  /// Sub classes can extend the data transfer aspects.
  /// </summary>
  /// <typeparam name="TState">Type of encapsulates state</typeparam>
  public class StatefulAsyncOperationResult<TState> : AsyncOperationResult
  {
    /// <summary>
    /// Instantiates a result
    /// </summary>
    /// <param name="state">Encapsulated state</param>
    /// <param name="error">Potential error</param>
    public StatefulAsyncOperationResult(TState state, Exception error) : base(error)
    {
      // As with the query variant, state is stored regardless of the error. This lets one callback
      // handle several outstanding calls and still tell failures apart by their state.
      State = state;
    }

    /// <summary>
    /// Instantiates a successful result
    /// </summary>
    /// <param name="state">Encapsulated state</param>
    public StatefulAsyncOperationResult(TState state) : this(state,null)
    {
    }

    /// <summary>
    /// State associated with asynchronous operation and results
    /// </summary>
    public TState State { get; private set; }
  }
}
