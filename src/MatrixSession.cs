/*
 * Holds exclusive access to a shared lock object for as long as the session lives, using Monitor
 * as the lock. The constructor waits up to the timeout and throws if the lock is not obtained, so
 * a constructed session always owns the lock. Dispose releases it once by clearing the field, and
 * the finalizer tries the same if Dispose was never called.
 */
using System;
using System.Threading;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public sealed class MatrixSession : IDisposable
    {
        private const int defaultTimeout = 0;
        private object obj;

        public MatrixSession(object obj)
            : this(obj, defaultTimeout)
        {
            // void.
        }

        public MatrixSession(object obj, int timeout)
        {
            Primitives.Verify.ThrowForNull(obj);

            // With the default timeout of 0 this makes one attempt without waiting, and -1 waits
            // indefinitely. A thread that already holds the lock gets in again at once because
            // Monitor locks are re-entrant, and each such session must then be disposed on its
            // own.
            if (Monitor.TryEnter(obj, timeout) == false)
            {
                this.obj = null;

                throw new MatrixOpenNewSessionFailedException();
            }

            this.obj = obj;
        }

        ~MatrixSession()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (obj != null)
            {
                try
                {
                    // Monitor.Exit throws when the calling thread does not own the lock, as
                    // happens when the finalizer thread runs this, and the empty catch absorbs
                    // that.
                    Monitor.Exit(obj);
                }
                catch
                {
                    // void.
                }

                // Clearing the field makes a second Dispose, or the finalizer after Dispose, a
                // no-op.
                obj = null;
            }
        }
    }
}
