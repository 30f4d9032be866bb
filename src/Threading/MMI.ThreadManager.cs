/*
 * Wraps a System.Threading.Thread so that a thread started through it first calls
 * CoreAPI.SetMMICore and then runs the caller's delegate. The other members forward directly to
 * the wrapped thread, and Priority converts between MMI_ThreadPriority and ThreadPriority by
 * numeric value.
 */
using System.Threading;

namespace Calleno.OpenCNC.Threading
{
    public sealed class MMI_Thread
    {
        private Thread m_Thread = null;

        public MMI_Thread(ThreadStart start)
        {
            // The lambda captures start, so MyStart and the affinity call run on the new thread
            // itself rather than on the constructing one.
            m_Thread = new Thread(() => { this.MyStart(start); });
        }

        public void Start()
        {
            m_Thread.Start();
        }

        public void Join()
        {
            m_Thread.Join();
        }

        public void Join(int nMilliseconds)
        {
            m_Thread.Join(nMilliseconds);
        }

        public void Abort()
        {
            m_Thread.Abort();
        }

        public static void Sleep(int nMilliseconds)
        {
            Thread.Sleep(nMilliseconds);
        }

        public bool IsBackground
        {
            get { return m_Thread.IsBackground; }
            set { m_Thread.IsBackground = value; }
        }

        public MMI_ThreadPriority Priority
        {
            get
            {
                return (MMI_ThreadPriority)m_Thread.Priority;
            }
            set
            {
                m_Thread.Priority = (ThreadPriority)value;
            }
        }

        private void MyStart(ThreadStart start)
        {
            // The bool result is ignored, so start still runs if the affinity request fails.
            Core.CoreAPI.SetMMICore();
            start.Invoke();
        }
    }
}
