namespace Telvimex.LC120.InstrumentManager.HttpCom
{
	using System;
	using System.Net;

	/// <summary>
	/// Result of an asynchronous HTTP GET handed to its response callback: the response or the
	/// exception, with the caller state.
	/// </summary>
	public class HttpWebRequestCallbackState
	{
		/// <summary>
		/// Initializes a new instance for a request that got a response.
		/// </summary>
		/// <param name="response">The response</param>
		/// <param name="state">Caller state</param>
		public HttpWebRequestCallbackState(WebResponse response, object state)
		{
			Response = response;
			State = state;
		}

		/// <summary>
		/// Initializes a new instance for a request that failed.
		/// </summary>
		/// <param name="exception">The failure</param>
		/// <param name="state">Caller state</param>
		public HttpWebRequestCallbackState(Exception exception, object state)
		{
			Exception = exception;
			State = state;
		}

		/// <summary>
		/// Gets the response, or null when the request failed.
		/// </summary>
		public WebResponse Response { get; private set; }

		/// <summary>
		/// Gets the failure, or null when a response came.
		/// </summary>
		public Exception Exception { get; private set; }

		/// <summary>
		/// Gets the caller state.
		/// </summary>
		public object State { get; private set; }
	}
}
