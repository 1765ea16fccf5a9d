/*
 * Lets one thread wait until a fixed number of work items have each signalled: the constructor
 * sets a countdown, SetOne lowers it atomically, and the call that reaches zero sets a
 * manual-reset event that releases WaitAll for good.
 */
using System;
using System.Threading;

namespace MeldeNix
{
    public class MutipleThreadResetEvent : IDisposable
    {
        private readonly ManualResetEvent done;
        private readonly int total;
        private long current;
        public MutipleThreadResetEvent(int total)
        {
            this.total = total;
            current = total;
            done = new ManualResetEvent(false);
        }

        public MutipleThreadResetEvent(int total,string item,string url,string pwd)
        {
            this.total = total;
            current = total;
            done = new ManualResetEvent(false);
        }

        public void SetOne()
        {
            // Only the call that reaches exactly zero sets the event; with a total of 0 or less it
            // is never set and WaitAll blocks without end, and extra calls just go negative.
            if (Interlocked.Decrement(ref current) == 0)
            {
                done.Set();
            }
        }

        public void WaitAll()
        {
            done.WaitOne();
        }

        public void Dispose()
        {
            done.Dispose();
        }
    }
}
