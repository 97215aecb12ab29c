namespace Telvimex.LC120.InstrumentManager.HttpCom
{
	/// <summary>
	/// ProgressState for an Http request
	/// </summary>
	public class HttpWebRequestProgressState
	{
		/// <summary>
		/// Initializes a new instance of the HttpWebRequestProgressState class.
		/// </summary>
		/// <param name="progress">Current HTTP request progress</param>
		public HttpWebRequestProgressState(int progress)
		{
			// The value is a running total of bytes written, not a percentage.
			ProgressState = progress;
		}

		/// <summary>
		/// Gets or sets the number of bytes sent so far by the request.
		/// </summary>
		public int ProgressState { get; set; }
	}
}
