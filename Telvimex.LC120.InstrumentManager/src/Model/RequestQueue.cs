/*
 * Runs download, upload and delete requests one after another on a single background worker.
 * EnqueueRequest adds to a concurrent queue and starts ProcessQueue only when the processing flag
 * is clear. The worker drains the queue, passing each request to the HttpSocket post calls and
 * updating its progress control on the dispatcher captured at construction. A continuation,
 * scheduled with TaskScheduler.FromCurrentSynchronizationContext on the thread that called
 * EnqueueRequest, clears the flag after a fault or cancellation and raises ProcessingComplete
 * unless cancelled. Dispose cancels the shared token and empties the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Dispatcher = Telvimex.LC120.InstrumentManager.Utilities.UiDispatcher;
using log4net;

namespace Telvimex.LC120.InstrumentManager.Model {
	internal class RequestQueue : IDisposable {
		/// <summary>
		/// One logger for all instances, assigned in the static constructor.
		/// </summary>
		private static readonly ILog log;

		/// <summary>
		/// The request the worker is dispatching right now. ContainsRequest reads it so that an
		/// in-flight request counts as present, and it is reset to null after each loop pass.
		/// </summary>
		private Request currentRequest;

		private CancellationTokenSource cancellationSource;

		private Dispatcher dispatcher;

		private bool disposed;

		private Task processTask;

		private ConcurrentQueue<Request> queue;

		private readonly object syncRoot = new object();

		/// <summary>
		/// True while a worker task exists; read and written only under syncRoot. The worker clears
		/// it inside the same lock an enqueuer needs, so an item enqueued just as the worker finds
		/// the queue empty still starts a new worker.
		/// </summary>
		private bool processing;

		public RequestQueue() {
			cancellationSource = new CancellationTokenSource();
			queue = new ConcurrentQueue<Request>();
			dispatcher = Dispatcher.CurrentDispatcher;
		}

		static RequestQueue() {
			log = LogManager.GetLogger(typeof(InstrumentCommunicator));
			// Registered once per process by the static constructor; faults from any unobserved
			// task are logged and marked observed.
			TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskException;
		}

		public event EventHandler<EventArgs> ProcessingComplete;

		/// <summary>
		/// The current request must match type, param and uri, while queued items are compared on
		/// type and param only. Example: with a Delete for "a.txt" queued, ContainsRequest(Delete,
		/// anyUri, "a.txt") returns true.
		/// </summary>
		public bool ContainsRequest(RequestType type, Uri uri, string param) {
			var found = false;
			if (currentRequest != null
				&& currentRequest.Type == type
				&& currentRequest.Param == param
				&& currentRequest.TargetUri == uri
				|| queue.Any(item => item.Type == type && item.Param == param)) {
				found = true;
			}
			return found;
		}

		public void EnqueueRequest(Request req) {
			lock (syncRoot) {
				queue.Enqueue(req);
				// A new worker starts only when none is running; otherwise the running loop picks
				// up the new item.
				if (!processing) {
					processing = true;
					ProcessQueue();
				}
			}
		}

		private void ProcessQueue() {
			processTask = Task.Factory.StartNew(() => {
				while (true) {
					lock (syncRoot) {
						if (queue.IsEmpty) {
							processing = false;
							break;
						}
					}
					// Once cancellation is requested, no further request is dequeued or sent.
					if (!cancellationSource.Token.IsCancellationRequested) {
						if (queue.TryDequeue(out currentRequest)) {
							switch (currentRequest.Type) {
								case RequestType.Download:
									// A download with no progress control, or one the user
									// cancelled, is dropped. The control's own CancellationSource
									// is passed so each post can be cancelled separately.
									if (currentRequest.ProgressForm == null || currentRequest.ProgressForm.IsCancelled) {
										break;
									}
									HttpCom.HttpSocket.PostAsyncTask(currentRequest.TargetUri, null, 0, currentRequest.ResponseCallback, currentRequest.ProgressForm.CancellationSource, "application/x-www-form-urlencoded", null);
									break;
								case RequestType.Upload:
									if (currentRequest.ProgressForm == null || currentRequest.ProgressForm.IsCancelled) {
										break;
									}
									FileStream fs = null;
									try {
										// FileShare.ReadWrite lets the file be opened even while
										// another handle has it open for writing.
										fs = new FileStream(currentRequest.Param, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
										if (currentRequest.ProgressForm != null) {
											// Invoke blocks the worker until the UI thread has set
											// the progress maximum to the file length.
											dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { currentRequest.ProgressForm.Maximum = (int)fs.Length; }));
										}
										HttpCom.HttpSocket.PostFileAsyncTask(
												currentRequest.TargetUri, fs,
												currentRequest.ResponseCallback, Path.GetFileName(currentRequest.Param),
												currentRequest.ProgressForm.CancellationSource,
												currentRequest.RequestCallback);
									} catch (Exception ex) {
										// A failure to open or post the file is logged and shown
										// on the progress control, and the loop goes on with the
										// next request.
										log.Error(string.Format(CultureInfo.CurrentCulture, "Upload file '{0}' failed. {1}", Path.GetFileName(currentRequest.Param), ex));
										if (currentRequest.ProgressForm != null) {
											dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { currentRequest.ProgressForm.SetError(string.Format(CultureInfo.InvariantCulture, "Failed to upload file '{0}'. {1}", Path.GetFileName(currentRequest.Param), ex.Message), true); }));
										}
									}
									break;
								case RequestType.Delete:
									// A delete without a progress control is dropped. With one,
									// Start runs on the UI thread before the post is issued.
									if (currentRequest.ProgressForm != null) {
										if (currentRequest.ProgressForm.IsCancelled) {
											break;
										}
										if (currentRequest.ProgressForm != null) {
											dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { currentRequest.ProgressForm.Start(); }));
										}
										HttpCom.HttpSocket.PostAsyncTask(currentRequest.TargetUri, null, 0, currentRequest.ResponseCallback, currentRequest.ProgressForm.CancellationSource, "application/x-www-form-urlencoded", null);
									}
									break;
							}
						}
					}
					currentRequest = null;
				}
			}, cancellationSource.Token).ContinueWith((task) => {
				// Reading the exception marks it as observed.
				var observedException = task.Exception;
				// A fault or cancellation ends the task without reaching the empty-queue branch,
				// so the flag is cleared here to let the next EnqueueRequest start a worker.
				if (observedException != null || task.IsCanceled) {
					lock (syncRoot) {
						processing = false;
					}
				}
				// After Dispose has cancelled the token, listeners are not notified.
				if (!cancellationSource.Token.IsCancellationRequested) {
					if (this.ProcessingComplete != null) {
						this.ProcessingComplete(this, new EventArgs());
					}
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private static void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e) {
			log.Error(string.Format(CultureInfo.CurrentCulture, "Unobserved Task Exception: {0}", e.Exception));
			e.SetObserved();
		}

		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Cancel runs whether or not disposing is true; the queue is emptied only when disposing.
		/// processTask is not awaited.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!disposed) {
				cancellationSource.Cancel();
				if (disposing) {
					while (!queue.IsEmpty) {
						Request rq; queue.TryDequeue(out rq);
					}
				}
				disposed = true;
			}
		}

		#endregion IDisposable Members
	}

	/// <summary>
	/// One queued operation. For uploads, Param is the local file path, which is opened and whose
	/// file name is sent; Param also takes part in duplicate checks.
	/// </summary>
	internal class Request {
		public string Param { get; set; }

		public Telvimex.LC120.InstrumentManager.Model.Interfaces.IProgressControl ProgressForm { get; set; }

		public Action<HttpCom.HttpWebRequestProgressState> RequestCallback { get; set; }

		public Action<HttpCom.HttpWebRequestAsyncState> ResponseCallback { get; set; }

		public RequestType Type { get; set; }

		public Uri TargetUri { get; set; }
	}
}
