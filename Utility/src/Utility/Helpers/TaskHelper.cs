/*
 * Starts tasks and continuations whose delegate runs inside a Log.NamedThread scope, which is
 * opened with the given name and disposed when the delegate returns or throws. It also formats a
 * task's outcome as text. Overloads that take a token, options and a scheduler pass them straight
 * through; the shorter ones use the factory's own defaults.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Utility.Logging;

namespace Utility.Helpers
{
    /// <summary>
    /// provides a class that allows for easy wrapping of threads together
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>
        /// Returns "Unknown" for a null task, the formatted Result once the task ran to completion,
        /// and otherwise the status name, such as Faulted or Canceled.
        /// </summary>
        public static string GetTextResult<T>(this Task<T> task)
        {
            if (task == null)
                return "Unknown";
            // Result is read only after completion, so this never blocks on a running task or
            // rethrows a fault.
            return task.Status == TaskStatus.RanToCompletion
                       ? "{0}".FormatWith(task.Result)
                       : "{0}".FormatWith(task.Status);
        }

        public static Task<T> StartNew<T>(this TaskFactory factory, string threadName, Func<T> function)
        {
            return factory.StartNew(() =>
            {
                using (Log.NamedThread(threadName))
                {
                    return function();
                }
            });
        }

        public static Task StartNew(this TaskFactory factory, string threadName, Action action, CancellationToken cancellationToken, TaskCreationOptions creationOptions, TaskScheduler scheduler)
        {
            return factory.StartNew(()=>
                {
                    using (Log.NamedThread(threadName))
                    {
                        action();
                    }
                },
                cancellationToken,
                creationOptions,
                scheduler);
        }


        /// <summary>
        /// The continuation receives the antecedent task t, so it can inspect that task's status or
        /// exception inside the named scope.
        /// </summary>
        public static Task ContinueWith(this Task task, string threadName, Action<Task> continuationAction,  CancellationToken cancellationToken, TaskContinuationOptions continuationOptions, TaskScheduler scheduler)
        {
            return task.ContinueWith(t =>
            {
                using (Log.NamedThread(threadName))
                {
                    continuationAction(t);
                }
            },
            cancellationToken,
            continuationOptions,
            scheduler);
        }

        public static Task StartNew(this TaskFactory factory, string threadName, Action action)
        {
            return factory.StartNew(() =>
            {
                using (Log.NamedThread(threadName))
                {
                    action();
                }
            });
        }
    }
}
