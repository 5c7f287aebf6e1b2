/*
 * A hand-rolled IAsyncResult whose completion is signalled by a manual-reset event that starts
 * unset. The worker calls Progress any number of times and then one SetAsCompleted overload. That
 * call stores the errors, sets the event, and then invokes the completion callback on the
 * completing thread. Callers block in EndInvoke, poll IsCompleted or react in the callback, then
 * read Errors and, in the generic subclass, Result, which must be assigned before completion is
 * signalled.
 */
using System.Collections.Generic;
using System.Threading;

namespace Shared
{
	/// <summary>
	/// Represents an asynchronous operation
	/// </summary>
	public class AsyncResult : IAsyncResult2, System.IAsyncResult
	{
		private readonly AsyncComplete AsyncComplete;
		private readonly AsyncProgress asyncProgress;
		private readonly object asyncState;
		private volatile bool isCancelled;
		/// <summary>
		/// The event is manual-reset and is never reset here, so after completion every current and
		/// later wait returns at once.
		/// </summary>
		private volatile ManualResetEvent asyncWaitHandle = new ManualResetEvent(initialState: false);
		/// <summary>
		/// Errors are added before the event is set, so a waiter released by the event sees the
		/// full list.
		/// </summary>
		private List<System.Exception> errors = new List<System.Exception>();

		/// <summary>
		/// Creates an Asynchronous Result
		/// </summary>
		/// <param name="AsyncComplete">End of operation delegate.</param>
		/// <param name="asyncProgress">Progress delegate (Optional)</param>
		/// <param name="asyncState">State object.</param>
		public AsyncResult(AsyncComplete AsyncComplete, AsyncProgress asyncProgress, object asyncState)
		{
			this.AsyncComplete = AsyncComplete;
			this.asyncProgress = asyncProgress;
			this.asyncState = asyncState;
		}

		public object AsyncState
		{
			get { return asyncState; }
		}

		public WaitHandle AsyncWaitHandle
		{
			get { return asyncWaitHandle; }
		}

		public bool CompletedSynchronously
		{
			// Completion is always reported as asynchronous, even if it happened on the caller's
			// thread.
			get { return false; }
		}

		public bool IsCompleted
		{
			// WaitOne(0) tests the signal without blocking.
			get { return asyncWaitHandle.WaitOne(0); }
		}

		public bool IsCancelled
		{
			get { return isCancelled; }
			// This is only a flag; nothing in this class reads it, so the worker must check it and
			// stop.
			set { isCancelled = value; }
		}

		public List<System.Exception> Errors
		{
			get { return errors; }
		}

		/// <summary>
		/// Wait for the async method to complete.
		/// </summary>
		public void EndInvoke()
		{
			// Blocks until completion but does not rethrow errors; callers must inspect Errors.
			this.asyncWaitHandle.WaitOne();
		}

        /// <summary>
        /// Notify the caller the operation is complete
        /// </summary>
        public void SetAsCompleted()
        {
            // Completion with an empty error list means success.
            SetAsCompleted(new List<System.Exception>());
        }

        /// <summary>
        /// Notify the caller of a fatal exception and the operation is complete
        /// </summary>
        /// <param name="ex">Exception</param>
        public void SetAsCompleted(System.Exception ex)
        {
            List<System.Exception> exceptions = new List<System.Exception>();
            exceptions.Add(ex);
            SetAsCompleted(exceptions);
        }

		/// <summary>
		/// Notify the caller the operation is complete
		/// </summary>
		public void SetAsCompleted(List<System.Exception> exceptions)
		{
			foreach (System.Exception exception in exceptions)
			{
				errors.Add(exception);
			}
			// Setting the event before the callback means the callback already sees IsCompleted as
			// true.
			asyncWaitHandle.Set();

			if (this.AsyncComplete != null)
			{
				// The callback runs synchronously on the thread that called SetAsCompleted.
				this.AsyncComplete(this);
			}
		}

		/// <summary>
		/// Notify the caller of the progress of the operation
		/// </summary>
		public void Progress(int progress, string status, object details)
		{
			// Progress reports are dropped when no progress delegate was given.
			if (this.asyncProgress != null)
			{
				this.asyncProgress(this, progress, status, details);
			}
		}
	}

	/// <summary>
	/// Enable async machinery with result support
	/// You can then call back and set the result with: AsyncResult.Result = sqlDataReader;
	/// </summary>
	public class AsyncResult<TResult> : AsyncResult
	{
		public AsyncResult(AsyncComplete asyncComplete, AsyncProgress asyncProgress, object asyncState) : base(asyncComplete, asyncProgress, asyncState)
		{
		}

		/// <summary>
		/// Assessor for the result set associated with the request
		/// </summary>
		public TResult Result { get; set; }
	}
}
