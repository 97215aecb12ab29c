using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Telvimex.LC120.InstrumentManager.Properties;

namespace Telvimex.LC120.InstrumentManager.HttpCom
{
	/// <summary>
	/// Helper class for the HTTP protocol
	/// </summary>
	public static class HttpSocket
	{

		/// <summary>
		/// Initialize a HttpWebRequest - in async or sync mode
		/// </summary>
		/// <param name="url">Url</param>
		/// <param name="httpMethod">HTTP method</param>
		/// <param name="contentType">Type of content to send or retrieve</param>
		/// <returns>HttpWebRequest initialized</returns>
		public static HttpWebRequest CreateHttpWebRequest(Uri url, string httpMethod, string contentType)
		{
			// Every request is built here: a 5 second limit on each read or write of the request
			// and response streams, and no persistent connection, so each call opens its own
			// connection.
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
			httpWebRequest.ContentType = contentType;
			httpWebRequest.Method = httpMethod;
			httpWebRequest.ReadWriteTimeout = 5000;
			httpWebRequest.KeepAlive = false;
			return httpWebRequest;
		}

		/// <summary>
		/// Make an HTTP GET request (asynchronous) to the remote Web server
		/// </summary>
		/// <param name="url">Url of GET request</param>
		/// <param name="responseCallback">Callback method when response is gotten from the server</param>
		/// <param name="state">State listener for this http request response - that is helpful for cancelling</param>
		/// <param name="contentType">MIME type of the content we want to download</param>
		public static void GetAsyncTask(Uri url, Action<HttpWebRequestCallbackState> responseCallback, object state, string contentType)
		{
			HttpWebRequest httpWebRequest = CreateHttpWebRequest(url, "GET", contentType);
			Task<WebResponse> getResponseTask = Task<WebResponse>.Factory.FromAsync(httpWebRequest.BeginGetResponse, httpWebRequest.EndGetResponse, null);
			// The wait handle of the response task is watched on the thread pool; if it is not
			// signalled within HttpGetTimeOut, TimeOutCallBack aborts the request. The final true
			// means the watch fires once only.
			ThreadPool.RegisterWaitForSingleObject(((IAsyncResult)getResponseTask).AsyncWaitHandle, new WaitOrTimerCallback(TimeOutCallBack), httpWebRequest, Settings.Default.HttpGetTimeOut, true);

			// The callback is always called exactly once, with either the response or the error.
			// The response and its stream are closed right after it returns, so the callback must
			// read everything it needs before returning.
			getResponseTask.ContinueWith((task) =>
			{
				WebResponse response = null;
				Stream streamResponse = null;
				try
				{
					response = task.Result;
					streamResponse = response.GetResponseStream();
					responseCallback(new HttpWebRequestCallbackState(response, state));
				}
				catch (AggregateException ex)
				{
					responseCallback(new HttpWebRequestCallbackState(ex.Flatten(), state));
				}
				catch (Exception ex)
				{
					responseCallback(new HttpWebRequestCallbackState(ex, state));
				}
				finally
				{
					if (streamResponse != null)
					{
						streamResponse.Close();
					}

					if (response != null)
					{
						response.Close();
					}
				}
			});
		}

		/// <summary>
		/// Transform a Name Value pairs collection in bytes array
		/// </summary>
		/// <param name="postParameters">Item to transform in bytes array</param>
		/// <returns>Bytes array corresponding with the name value pairs collection</returns>
		public static byte[] GetRequestBytes(NameValueCollection postParameters)
		{
			// A null or empty collection gives a zero-length body instead of a lone separator.
			if (postParameters == null || postParameters.Count == 0)
			{
				return new byte[0];
			}

			StringBuilder postData = new StringBuilder();

			foreach (string key in postParameters.AllKeys)
			{
				// Keys and values are joined as they are, without URL encoding, so a value holding
				// '&' or '=' changes how the body is split.
				postData.Append(key + "=" + postParameters[key] + "&");
			}
			// This drops the trailing '&'. For example, a=1 and b=2 give "a=1&b=2".
			postData.Length = postData.Length - 1;

			return Encoding.UTF8.GetBytes(postData.ToString());
		}

		/// <summary>
		/// Make an HTTP POST request (asynchronous) to the remote Web server
		/// </summary>
		/// <param name="url">Url of the POST request</param>
		/// <param name="dataToPost">Data to post to the remote Web server</param>
		/// <param name="contentLength">Length of the content to post - in order to updated progress status</param>
		/// <param name="responseCallback">Callback to call when we get the response back from the remote Web server</param>
		/// <param name="state">State listener for this http request response - that is helpful for cancelling</param>
		/// <param name="contentType">Type of content to post to the server</param>
		/// <param name="requestCallback">Callback to call when we feed our http request for notifying current progress state</param>
		public static void PostAsyncTask(Uri url, Stream dataToPost, int contentLength, Action<HttpWebRequestAsyncState> responseCallback, object state, string contentType, Action<HttpWebRequestProgressState> requestCallback)
		{
			HttpWebRequest webRequest = CreateHttpWebRequest(url, "POST", contentType);

			if (dataToPost != null)
			{
				webRequest.ContentLength = contentLength;
			}

			// The state must be a CancellationTokenSource, or this cast throws before any request
			// is sent.
			CancellationToken token = ((CancellationTokenSource)state).Token;

			HttpWebRequestAsyncState context = new HttpWebRequestAsyncState(token) { RequestBytes = dataToPost, HttpWebRequest = webRequest, State = state };

			Task requestStreamTask = Task<Stream>.Factory.FromAsync(webRequest.BeginGetRequestStream, webRequest.EndGetRequestStream, context, TaskCreationOptions.None).ContinueWith((task) =>
			{
				HttpWebRequestAsyncState asyncState = null;
				try
				{
					asyncState = (HttpWebRequestAsyncState)task.AsyncState;

					// The body is written only when a stream was passed and contentLength is
					// positive. Otherwise the request stream is never opened or written.
					if (asyncState.RequestBytes != null && asyncState.HttpWebRequest.ContentLength > 0)
					{
						using (Stream tempWebRequestCallbackStream = task.Result)
						{
							// The chunk size is about one thousandth of the body, so progress is
							// reported about 1000 times. For example, 250000 bytes give 250-byte
							// chunks. Bodies under 1000 bytes fall back to 1-byte chunks.
							int bytesToWritePerShot = (int)(asyncState.HttpWebRequest.ContentLength / 1000);
							if (bytesToWritePerShot == 0)
							{
								bytesToWritePerShot = 1;
							}

							byte[] chunkData = new byte[bytesToWritePerShot];
							int totalPost = 0;
							int readFromStream = 0;

							readFromStream = asyncState.RequestBytes.Read(chunkData, 0, chunkData.Length);
							while (readFromStream > 0)
							{
								totalPost += readFromStream;
								tempWebRequestCallbackStream.Write(chunkData, 0, readFromStream);

								if (requestCallback != null)
								{
									requestCallback(new HttpWebRequestProgressState(totalPost));
								}

								readFromStream = asyncState.RequestBytes.Read(chunkData, 0, chunkData.Length);
							}

							tempWebRequestCallbackStream.Flush();
						}
					}
				}
				catch (Exception ex)
				{
					responseCallback(new HttpWebRequestAsyncState(ex, null));
					// The second continuation checks this flag, so a failed write is reported once
					// and no response is awaited.
					asyncState.Failed = true;
				}
				// Whatever the outcome, this state object is passed to the next step, which reads
				// its Failed flag.
				return asyncState;
			}, token).ContinueWith((task) =>
			{
				try
				{
					HttpWebRequestAsyncState asyncState = task.Result;
					if (!asyncState.Failed)
					{

						HttpWebRequest httpWebRequest = asyncState.HttpWebRequest;
						WebResponse webResponse = null;
						HttpWebRequestAsyncState responseState = null;

						//Wait for the response
						Task<WebResponse>.Factory.FromAsync(httpWebRequest.BeginGetResponse, httpWebRequest.EndGetResponse, asyncState, TaskCreationOptions.None).ContinueWith((responseTask) =>
						{
							if (responseTask.Exception == null)
							{
								try
								{
									responseState = (HttpWebRequestAsyncState)responseTask.AsyncState;
									webResponse = responseTask.Result;
									responseCallback(new HttpWebRequestAsyncState(webResponse, responseState.State));
								}
								catch (AggregateException ex)
								{
									responseCallback(new HttpWebRequestAsyncState(ex.Flatten(), null));
								}
							}
							else
							{
								responseCallback(new HttpWebRequestAsyncState(responseTask.Exception.Flatten(), null));
							}
						}).Wait();
					}
				}
				catch (AggregateException ex)
				{
					responseCallback(new HttpWebRequestAsyncState(ex.Flatten(), null));
				}
				catch (OperationCanceledException ex)
				{
					responseCallback(new HttpWebRequestAsyncState(ex, null));
				}
				catch (Exception ex)
				{
					responseCallback(new HttpWebRequestAsyncState(ex, null));
				}
			});

			try
			{
				// The caller's thread is blocked until the whole chain finishes or the token is
				// cancelled. On cancellation the request is aborted so the pending I/O stops.
				requestStreamTask.Wait(-1, token);
			}
			catch (OperationCanceledException ex)
			{
				responseCallback(new HttpWebRequestAsyncState(ex, null));
				webRequest.Abort();
			}
			catch (AggregateException ex)
			{
				responseCallback(new HttpWebRequestAsyncState(ex.Flatten(), null));
				webRequest.Abort();
			}
			catch (Exception ex)
			{
				responseCallback(new HttpWebRequestAsyncState(ex, null));
			}
		}

		/// <summary>
		/// Make an HTTP POST request (asynchronous) to the remote Web server
		/// Used to send data file
		/// </summary>
		/// <param name="url">Url of the POST request</param>
		/// <param name="fileStream">Stream on the file we want to send to the server</param>
		/// <param name="responseCallback">Callback to call when we get the response back from the remote Web server</param>
		/// <param name="fileName">Name of the file currently send to the server - used in the multi part post</param>
		/// <param name="state">State listener for this http request response - that is helpful for cancelling</param>
		/// <param name="requestCallback">Callback to call when we feed our http request for notifying current progress state</param>
		public static void PostFileAsyncTask(Uri url, Stream fileStream, Action<HttpWebRequestAsyncState> responseCallback, string fileName, object state, Action<HttpWebRequestProgressState> requestCallback)
		{
			// A new GUID gives each upload a boundary that is very unlikely to appear inside the
			// zipped file data.
			string boundary = "---------------------------" + Guid.NewGuid().ToString();
			HttpWebRequest webRequest = CreateHttpWebRequest(url, "POST", "multipart/form-data; boundary=" + boundary);

			StringBuilder header = new StringBuilder();
			#region MultiPart
			header.AppendLine(String.Format(CultureInfo.InvariantCulture, "--{0}", boundary));
			header.AppendLine(String.Format(CultureInfo.InvariantCulture, "Content-Disposition: form-data; name=\"file\"; filename=\"{0}\"", fileName));
			header.AppendLine(String.Format(CultureInfo.InvariantCulture, "Content-Type: application/x-zip-compressed"));
			// The blank line ends the part headers; the file bytes follow it directly.
			header.AppendFormat(CultureInfo.InvariantCulture, "\r\n");
			byte[] headerBytes = Encoding.UTF8.GetBytes(header.ToString());

			StringBuilder footer = new StringBuilder();

			// This CRLF ends the file bytes before the closing "--boundary--" line.
			footer.AppendFormat(CultureInfo.InvariantCulture, "\r\n");
			footer.AppendLine(String.Format(CultureInfo.InvariantCulture, "--{0}--", boundary));
			byte[] footerBytes = Encoding.UTF8.GetBytes(footer.ToString());

			if (fileStream != null)
			{
				// The declared length must equal header, file and footer bytes exactly. For
				// example, a 1000-byte file with a 150-byte header and a 50-byte footer gives
				// 1200.
				webRequest.ContentLength = fileStream.Length + headerBytes.Length + footerBytes.Length;
			}
			#endregion

			CancellationToken token = ((CancellationTokenSource)state).Token;

			// Unlike in PostAsyncTask, the constructor receives the state object rather than the
			// token.
			HttpWebRequestAsyncState context = new HttpWebRequestAsyncState(state) { RequestBytes = fileStream, HttpWebRequest = webRequest, State = state, HeaderBytes = headerBytes, FooterBytes = footerBytes };

			Task requestStreamTask = Task<Stream>.Factory.FromAsync(webRequest.BeginGetRequestStream, webRequest.EndGetRequestStream, context, TaskCreationOptions.None).ContinueWith((task) =>
			{
				HttpWebRequestAsyncState asyncState = null;
				try
				{
					asyncState = (HttpWebRequestAsyncState)task.AsyncState;

					if (asyncState.RequestBytes != null)
					{
						using (Stream tempWebRequestCallbackStream = task.Result)
						{
							// The chunk size comes from the total length including header and
							// footer, so it gives roughly 1000 progress reports.
							int bytesToWritePerShot = (int)(asyncState.HttpWebRequest.ContentLength / 1000);
							if (bytesToWritePerShot == 0)
							{
								bytesToWritePerShot = 1;
							}

							byte[] chunkData = new byte[bytesToWritePerShot];
							int totalPost = 0;
							int readFromStream = 0;
							// The header is written before the file and the footer after it, so
							// the body follows the multipart layout.
							tempWebRequestCallbackStream.Write(asyncState.HeaderBytes, 0, asyncState.HeaderBytes.Length);
							totalPost += totalPost + asyncState.HeaderBytes.Length;
							readFromStream = asyncState.RequestBytes.Read(chunkData, 0, chunkData.Length);
							while (readFromStream > 0)
							{
								totalPost += readFromStream;
								tempWebRequestCallbackStream.Write(chunkData, 0, readFromStream);

								if (requestCallback != null)
								{
									requestCallback(new HttpWebRequestProgressState(totalPost));
								}

								readFromStream = asyncState.RequestBytes.Read(chunkData, 0, chunkData.Length);
							}



							tempWebRequestCallbackStream.Write(asyncState.FooterBytes, 0, asyncState.FooterBytes.Length);
							totalPost += asyncState.FooterBytes.Length;

							if (requestCallback != null)
							{
								requestCallback(new HttpWebRequestProgressState(totalPost));
							}

							tempWebRequestCallbackStream.Flush();
						}
					}
				}
				catch (Exception ex)
				{
					responseCallback(new HttpWebRequestAsyncState(ex, null));
					asyncState.Failed = true;
				}
				finally
				{
					// The file stream is closed here whether the write succeeded or not. The
					// finally block at the end of the method closes it again.
					if (asyncState.RequestBytes != null)
					{
						asyncState.RequestBytes.Close();
					}
				}
				return asyncState;
			}, token).ContinueWith((task) =>
			{
				try
				{
					HttpWebRequestAsyncState asyncState = task.Result;
					if (!asyncState.Failed)
					{

						HttpWebRequest httpWebRequest = asyncState.HttpWebRequest;

						//Wait for the response
						Task<System.Net.WebResponse>.Factory.FromAsync(httpWebRequest.BeginGetResponse, httpWebRequest.EndGetResponse, asyncState, TaskCreationOptions.None).ContinueWith((responseTask) =>
						{
							System.Net.WebResponse webResponse = null;
							HttpWebRequestAsyncState responseState = null;

							try
							{
								responseState = (HttpWebRequestAsyncState)responseTask.AsyncState;
								webResponse = responseTask.Result;
							}
							catch (AggregateException ex)
							{
								responseCallback(new HttpWebRequestAsyncState(ex.Flatten(), null));
								return;
							}

							responseCallback(new HttpWebRequestAsyncState(webResponse, responseState.State));

							if (webResponse != null)
							{
								webResponse.Close();
							}
						}).Wait();
					}
				}
				catch (AggregateException ex)
				{
					ex.Flatten();
					responseCallback(new HttpWebRequestAsyncState(ex, null));
				}
				catch (Exception ex)
				{
					responseCallback(new HttpWebRequestAsyncState(ex, null));
				}
			}, token);

			try
			{
				requestStreamTask.Wait(-1, token);
			}
			catch (OperationCanceledException ex)
			{
				responseCallback(new HttpWebRequestAsyncState(ex, null));
				webRequest.Abort();
			}
			catch (AggregateException ex)
			{
				ex.Flatten();
				responseCallback(new HttpWebRequestAsyncState(ex, null));
				webRequest.Abort();
			}
			catch (Exception ex)
			{
				responseCallback(new HttpWebRequestAsyncState(ex, null));
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}

		/// <summary>
		/// Callback on time out call back of http requests
		/// </summary>
		/// <param name="state">State of the timeout</param>
		/// <param name="timedOut">Indicator saying if we timed out or not</param>
		private static void TimeOutCallBack(object state, bool timedOut)
		{
			HttpWebRequest httpWebRequest = state as HttpWebRequest;
			if (httpWebRequest != null)
			{
				if (timedOut)
				{
					// The request is aborted only when the wait actually timed out. A signalled
					// handle means the response already arrived.
					httpWebRequest.Abort();
				}
			}
		}
	}
}
