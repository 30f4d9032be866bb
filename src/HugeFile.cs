/*
 * Forwards both paths and the static progress callback to OcUser.HugeFile_Export and returns its
 * integer result.
 */
namespace Calleno.OpenCNC
{
    public class HugeFile
    {
        static ProgressFn m_ProgressListener;
        public delegate void ProgressFn(long nFileSize, long nBytesTransferred);

        public static event ProgressFn ProgressEvent
        {
            add { m_ProgressListener += value; }
            remove { m_ProgressListener -= value; }
        }

        public static int Export(string strSource, string strDestination)
        {
            // The delegate is passed as it stands at this call, or null if nothing is subscribed,
            // so later subscriptions don't reach this export.
            return OcUser.HugeFile_Export(strSource, strDestination, m_ProgressListener);
        }
    }
}
