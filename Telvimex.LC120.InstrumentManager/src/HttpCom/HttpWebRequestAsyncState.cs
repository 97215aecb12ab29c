namespace Telvimex.LC120.InstrumentManager.HttpCom
{
	using System;
	using System.IO;
	using System.Net;
	using System.Threading;

	/// <summary>
	/// State of an asynchronous HTTP POST: what the request sends while it runs, and the response
	/// or the exception handed to the response callback when it ends.
	/// </summary>
	public class HttpWebRequestAsyncState
	{
		/// <summary>
		/// Initializes a new instance for a request that can be cancelled through the token.
		/// </summary>
		/// <param name="cancellationToken">Token of the request's cancellation source</param>
		public HttpWebRequestAsyncState(CancellationToken cancellationToken)
		{
			CancellationToken = cancellationToken;
		}

		/// <summary>
		/// Initializes a new instance for a request with the given caller state.
		/// </summary>
		/// <param name="state">Caller state</param>
		public HttpWebRequestAsyncState(object state)
		{
			State = state;
		}

		/// <summary>
		/// Initializes a new instance for a request that got a response.
		/// </summary>
		/// <param name="response">The response</param>
		/// <param name="state">Caller state</param>
		public HttpWebRequestAsyncState(WebResponse response, object state)
		{
			Response = response;
			State = state;
		}

		/// <summary>
		/// Initializes a new instance for a request that failed.
		/// </summary>
		/// <param name="exception">The failure</param>
		/// <param name="state">Caller state</param>
		public HttpWebRequestAsyncState(Exception exception, object state)
		{
			Exception = exception;
			State = state;
		}

		/// <summary>
		/// Gets the token that cancels the request.
		/// </summary>
		public CancellationToken CancellationToken { get; private set; }

		/// <summary>
		/// Gets or sets the request being sent.
		/// </summary>
		public HttpWebRequest HttpWebRequest { get; set; }

		/// <summary>
		/// Gets or sets the body to send.
		/// </summary>
		public Stream RequestBytes { get; set; }

		/// <summary>
		/// Gets or sets the bytes written before the body (multipart header).
		/// </summary>
		public byte[] HeaderBytes { get; set; }

		/// <summary>
		/// Gets or sets the bytes written after the body (multipart footer).
		/// </summary>
		public byte[] FooterBytes { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether sending the request failed, so no response is awaited.
		/// </summary>
		public bool Failed { get; set; }

		/// <summary>
		/// Gets or sets the caller state.
		/// </summary>
		public object State { get; set; }

		/// <summary>
		/// Gets the response, or null when the request failed.
		/// </summary>
		public WebResponse Response { get; private set; }

		/// <summary>
		/// Gets the failure, or null when a response came.
		/// </summary>
		public Exception Exception { get; private set; }
	}
}
