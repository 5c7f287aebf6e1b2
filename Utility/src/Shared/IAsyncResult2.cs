/*
 * Extends the standard async result with a settable cancellation flag and a list of errors, and
 * adds callback delegates for completion and progress reports.
 */
namespace Shared
{
    using System;
    using System.Collections.Generic;
    public interface IAsyncResult2 : IAsyncResult
    {
        bool IsCancelled { get; set; }
        List<Exception> Errors { get; }
        void EndInvoke();
    }

    public delegate void AsyncComplete(IAsyncResult2 ar);
    public delegate void AsyncProgress(IAsyncResult2 ar, int progress, string status, object details);
}
