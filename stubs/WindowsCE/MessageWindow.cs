// Stands in for the Compact Framework's Microsoft.WindowsCE.Forms.MessageWindow and Message: a window of the coredll
// stand-in whose posted messages a Windows Forms timer passes to WndProc on the creating thread.
using System;
using System.Runtime.InteropServices;
using OpenNETCF.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public int Msg { get; set; }
        public IntPtr WParam { get; set; }
        public IntPtr LParam { get; set; }
    }

    public class MessageWindow : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Pump = new System.Windows.Forms.Timer();

        public IntPtr Hwnd { get; private set; }

        public MessageWindow()
        {
            Hwnd = CreateWindowExW(0, "MessageWindow", "", 0, 0, 0, 0, 0, IntPtr.Zero, 0, 0, IntPtr.Zero);
            m_Pump.Interval = 10;
            m_Pump.Tick += delegate
            {
                LPMSG msg;
                while (PeekMessageW(out msg, Hwnd, 0, 0, 1)) // PM_REMOVE
                {
                    Message m = new Message { Msg = (int)msg.message, WParam = msg.wParam, LParam = msg.lParam };
                    WndProc(ref m);
                }
            };
            m_Pump.Start();
        }

        protected virtual void WndProc(ref Message m) { }

        /// <summary>
        /// Only the timer is disposed here, while the Compact Framework class also destroys its
        /// window.
        /// </summary>
        public void Dispose()
        {
            m_Pump.Dispose();
        }

        [DllImport("coredll.dll")]
        static extern IntPtr CreateWindowExW(uint exStyle, string className, string windowName, uint style, int x, int y,
            int width, int height, IntPtr parent, int menu, int instance, IntPtr param);

        [DllImport("coredll.dll")]
        static extern bool PeekMessageW(out LPMSG msg, IntPtr hwnd, uint filterMin, uint filterMax, uint remove);
    }
}
