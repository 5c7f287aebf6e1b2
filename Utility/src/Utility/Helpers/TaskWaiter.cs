/*
 * Runs a chain of functions one at a time on thread-pool tasks, blocks the caller until each one
 * finishes, and carries a single payload through them. The first exception is stored and logged,
 * and later Wait and Then calls are then skipped. Result reports the last payload together with
 * that exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Utility.Logging;

namespace Utility.Helpers
{
    /// <summary>
    /// Status of an operation performed by TaskWaiter<T>
    /// </summary>
    /// <typeparam name="TPayload">The type of the result of the operation.</typeparam>
    public class TaskWaiterResult<TPayload>
    {
        internal TaskWaiterResult(TPayload result, Exception exceptionObj)
        {
            ExceptionObj = exceptionObj;
            Data = result;
        }

        public Exception ExceptionObj { get; private set; }

        public TPayload Data { get; private set; }
    }

    /// <summary>
    /// Provides a method for chaining long running operations that should
    /// not occur simultaneously.
    /// </summary>
    /// <typeparam name="TPayload">The result of the entire chain.</typeparam>
    public class TaskWaiter<TPayload>
    {
        /// <summary>
        /// Inside Wait and Then, _result and _exception are written by the background task while it
        /// holds _sync.
        /// </summary>
        private TPayload _result;
        private Exception _exception;
        private readonly object _sync = new object();

        public TaskWaiter(TPayload initial)
        {
            _result = initial;
        }

        public TaskWaiter() : this(default(TPayload)) { }

        public TaskWaiter<TPayload> Wait(Func<TPayload> func)
        {
            if (_exception != null)
            {
                return this;
            }
            var finished = false;


            // The caller takes the lock before starting the task, so the task cannot enter and
            // pulse until Monitor.Wait releases _sync; the pulse therefore cannot arrive before
            // the caller is waiting.
            lock (_sync)
            {
                Task.Factory.StartNew(() =>
                {
                    lock (_sync)
                    {
                        try
                        {
                            _result = func();
                        }
                        catch (Exception ex)
                        {
                            _exception = ex;
                            Log.Error(ex);
                        }
                        finished = true;
                        Monitor.PulseAll(_sync);
                    }
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

                // The loop rechecks finished after each wake-up, because a return from
                // Monitor.Wait does not by itself mean this step completed.
                while (!finished)
                {
                    Monitor.Wait(_sync);
                }
            }

            return this;
        }
        /// <summary>
        /// Uses the same handshake as Wait, but the step receives the current payload; for example,
        /// starting from 2, a transform x =&gt; x * 3 leaves 6.
        /// </summary>
        public TaskWaiter<TPayload> Then(Func<TPayload, TPayload> transform)
        {
            if (_exception != null)
            {
                return this;
            }


            var finished = false;
            lock (_sync)
            {
                Task.Factory.StartNew(() =>
                {
                    lock (_sync)
                    {
                        try
                        {
                            _result = transform(_result);
                        }
                        catch (Exception ex)
                        {
                            _exception = ex;
                            Log.Error(ex);
                        }
                        finished = true;
                        Monitor.PulseAll(_sync);
                    }
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

                while (!finished)
                {
                    Monitor.Wait(_sync);
                }

            }

            return this;
        }

        /// <summary>
        /// Each read builds a new snapshot. After a failure, the payload is whatever the last
        /// successful step produced, or the initial value if no step succeeded.
        /// </summary>
        public TaskWaiterResult<TPayload> Result
        {
            get
            {
                return new TaskWaiterResult<TPayload>(_result, _exception);
            }
        }
    }

}
