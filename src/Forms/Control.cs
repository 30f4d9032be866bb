/*
 * Wraps a native child window of a registered class inside a managed control. OnHandleCreated
 * creates that window in the control's own handle and starts a 10 ms timer. PumpNotifications
 * drains WM_OCNOTIFY messages queued for that window and hands each one to OnWindowEvent for
 * subclasses. OnSizeChanged and BorderStyle keep the window's size and frame in step, and
 * OnHandleDestroyed stops the timer and zeroes m_hWnd. The protected Msg_ helpers send settings
 * and queries with SendMessage, putting strings, doubles and float arrays in HGlobal buffers that
 * are freed after the synchronous send. While no native window exists, these helpers do nothing or
 * return the given default or null.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

namespace Calleno.OpenCNC.Forms
{
    /// <summary>
    /// Hosts a child window of a registered native class (WC_OC*): settings go to it as window
    /// messages, and the notifications it posts to its own queue come back through OnWindowEvent.
    /// Without a class name (OCGraph) no native window is made.
    /// </summary>
    public class Control : System.Windows.Forms.Control
    {
        /// <summary>
        /// Carrier of a native notification, posted to the native window: wParam = Id, lParam = Param.
        /// </summary>
        public const int WM_OCNOTIFY = 0x8000 + 0x0101; // WM_APP range

        /// <summary>
        /// Null when the parameterless constructor is used; every Msg_ helper then falls back to
        /// its default.
        /// </summary>
        private string m_ClassName;
        /// <summary>
        /// Zero before handle creation and after destruction; each helper and the pump loop test it
        /// first.
        /// </summary>
        private IntPtr m_hWnd = IntPtr.Zero;
        private uint m_WindowStyle;
        private BorderStyle m_BorderStyle = BorderStyle.None;
        /// <summary>
        /// Created only together with a native window and disposed in OnHandleDestroyed.
        /// </summary>
        private Timer m_Pump;

        protected Control() { }

        protected Control(string nativeClass)
        {
            m_ClassName = nativeClass;
        }

        /// <summary>
        /// The native window, or IntPtr.Zero while it does not exist.
        /// </summary>
        public new IntPtr Handle
        {
            get { return m_hWnd; }
        }

        public virtual BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            // The value is always stored, so a window created later picks it up in
            // OnHandleCreated.
            set
            {
                m_BorderStyle = value;
                if (m_hWnd == IntPtr.Zero)
                    return;
                // Both border bits are cleared first, so switching between FixedSingle and Fixed3D
                // never leaves both set; None sets neither.
                int Style = WinApi.GetWindowLong(m_hWnd, WinApi.GWL_STYLE) & ~(int)WinApi.WS_BORDER;
                int ExStyle = WinApi.GetWindowLong(m_hWnd, WinApi.GWL_EXSTYLE) & ~(int)WinApi.WS_EX_CLIENTEDGE;
                WinApi.SetWindowLong(m_hWnd, WinApi.GWL_STYLE, value == BorderStyle.FixedSingle ? Style | (int)WinApi.WS_BORDER : Style);
                WinApi.SetWindowLong(m_hWnd, WinApi.GWL_EXSTYLE, value == BorderStyle.Fixed3D ? ExStyle | (int)WinApi.WS_EX_CLIENTEDGE : ExStyle);
                // Win32 caches frame styles until SetWindowPos runs with SWP_FRAMECHANGED, so
                // without this call the new border would not appear.
                WinApi.SetWindowPos(m_hWnd, IntPtr.Zero, 0, 0, Width, Height, WinApi.SWP_NOMOVE | WinApi.SWP_NOZORDER | WinApi.SWP_FRAMECHANGED);
            }
        }

        /// <summary>
        /// Extra dwStyle bits of the native window, applied when it is created.
        /// </summary>
        protected uint WindowStyle
        {
            get { return m_WindowStyle; }
            set { m_WindowStyle = value; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (m_ClassName != null)
            {
                // WS_CHILD with base.Handle as the parent places the window inside this control;
                // WS_VISIBLE shows it at once.
                uint Style = WinApi.WS_CHILD | WinApi.WS_VISIBLE | m_WindowStyle;
                if (m_BorderStyle == BorderStyle.FixedSingle)
                    Style |= WinApi.WS_BORDER;
                // Placed at 0,0 with the control's size so it fills the client area, with Text as
                // its window name.
                m_hWnd = WinApi.CreateWindowEx(m_BorderStyle == BorderStyle.Fixed3D ? WinApi.WS_EX_CLIENTEDGE : 0,
                    m_ClassName, Text, Style, 0, 0, Width, Height, base.Handle, 0, 0, IntPtr.Zero);
                // Polls every 10 ms because the notifications are queued for the native window,
                // not for this control's handle.
                m_Pump = new Timer();
                m_Pump.Interval = 10;
                m_Pump.Tick += new EventHandler(PumpNotifications);
                m_Pump.Enabled = true;
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Size changes (set, Dock or Anchor layout) go to the native window.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // SWP_NOMOVE keeps the window at the client origin, so only its size follows the
            // control.
            if (m_hWnd != IntPtr.Zero)
                WinApi.SetWindowPos(m_hWnd, IntPtr.Zero, 0, 0, Width, Height, WinApi.SWP_NOMOVE | WinApi.SWP_NOZORDER);
            base.OnSizeChanged(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Zeroing m_hWnd after this stops the helpers and the pump loop; Windows destroys the
            // child window together with its parent.
            if (m_Pump != null)
            {
                m_Pump.Dispose();
                m_Pump = null;
            }
            m_hWnd = IntPtr.Zero;
            base.OnHandleDestroyed(e);
        }

        private void PumpNotifications(object sender, EventArgs e)
        {
            LPMSG msg;
            // Drains every pending notification in one tick. m_hWnd is checked again on each pass,
            // so the loop stops if a handler leads to the handle being destroyed.
            while (m_hWnd != IntPtr.Zero && WinApi.PeekMessage(out msg, m_hWnd, WM_OCNOTIFY, WM_OCNOTIFY, WinApi.PM_REMOVE))
                OnWindowEvent(unchecked((uint)msg.wParam.ToInt64()), msg.lParam);
        }

        /// <summary>
        /// Called on each drained notification; the base version ignores it.
        /// </summary>
        protected virtual void OnWindowEvent(uint Id, IntPtr Param)
        {
        }

        /// <summary>
        /// The last digit of a packed mouse parameter holds the MK_LBUTTON (1) and MK_RBUTTON (2) bits.
        /// </summary>
        protected static MouseButtons TransferParamToButton(long Param)
        {
            // For example, Param 1232 gives 2 (Right only) and 17 gives 7 (Left and Right). Param
            // 14 gives 4, which sets neither bit and so yields None.
            long Keys = Param % 10;
            MouseButtons Buttons = MouseButtons.None;
            if ((Keys & 1) != 0)
                Buttons |= MouseButtons.Left;
            if ((Keys & 2) != 0)
                Buttons |= MouseButtons.Right;
            return Buttons;
        }

        /// <summary>
        /// SendMessage returns only after the window has handled the message, which is why callers
        /// can free their buffers right after.
        /// </summary>
        private IntPtr Send(int msg, IntPtr wParam, IntPtr lParam)
        {
            return WinApi.SendMessage(m_hWnd, msg, wParam, lParam);
        }

        protected IntPtr Msg_ExecuteAction(int msg)
        {
            return m_hWnd == IntPtr.Zero ? IntPtr.Zero : Send(msg, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// The string goes as UTF-16 in lParam, as for WM_SETTEXT.
        /// </summary>
        protected IntPtr Msg_ExecuteAction(int msg, string arg)
        {
            if (m_hWnd == IntPtr.Zero)
                return IntPtr.Zero;
            // The copy lives only for the duration of the send and is released afterwards.
            IntPtr pStr = JMarshal.StringToHGlobal(arg);
            IntPtr Result = Send(msg, IntPtr.Zero, pStr);
            JMarshal.FreeHGlobal(pStr);
            return Result;
        }

        protected void Msg_PutString(int msg, string s)
        {
            // The reply is discarded.
            Msg_ExecuteAction(msg, s);
        }

        protected void Msg_PutInt32(int msg, int value)
        {
            // The value travels in wParam; lParam is unused.
            if (m_hWnd != IntPtr.Zero)
                Send(msg, new IntPtr(value), IntPtr.Zero);
        }

        protected void Msg_PutBoolean(int msg, bool value)
        {
            Msg_PutInt32(msg, value ? 1 : 0);
        }

        protected void Msg_PutColor(int msg, Color value)
        {
            // Sent as a COLORREF in wParam.
            Msg_PutInt32(msg, JMarshal.ColorToCOLORREF(value));
        }

        protected void Msg_PutDouble(int msg, double value)
        {
            if (m_hWnd == IntPtr.Zero)
                return;
            // A double does not fit in wParam on 32-bit targets, so an 8-byte buffer is passed by
            // pointer in lParam.
            IntPtr pBuf = JMarshal.AllocHGlobal(sizeof(double));
            Marshal.Copy(new double[] { value }, 0, pBuf, 1);
            Send(msg, IntPtr.Zero, pBuf);
            JMarshal.FreeHGlobal(pBuf);
        }

        /// <summary>
        /// wParam carries the count, lParam points to the floats.
        /// </summary>
        protected void Msg_PutFloats(int msg, float[] values)
        {
            if (m_hWnd == IntPtr.Zero)
                return;
            // For example, three floats take a 12-byte buffer, and wParam carries 3.
            IntPtr pBuf = JMarshal.AllocHGlobal(values.Length * sizeof(float));
            Marshal.Copy(values, 0, pBuf, values.Length);
            Send(msg, new IntPtr(values.Length), pBuf);
            JMarshal.FreeHGlobal(pBuf);
        }

        protected int Msg_GetInt32(int msg, int dflt)
        {
            return m_hWnd == IntPtr.Zero ? dflt : Send(msg, IntPtr.Zero, IntPtr.Zero).ToInt32();
        }

        protected bool Msg_GetBoolean(int msg, bool dflt)
        {
            // Any nonzero reply counts as true.
            return m_hWnd == IntPtr.Zero ? dflt : Send(msg, IntPtr.Zero, IntPtr.Zero) != IntPtr.Zero;
        }

        /// <summary>
        /// As WM_GETTEXT: wParam = cch, lParam = a buffer of cch characters.
        /// </summary>
        protected string Msg_GetString(int msg, int cch)
        {
            if (m_hWnd == IntPtr.Zero)
                return null;
            // Room for cch UTF-16 characters plus a terminator; cch 31 gives 64 bytes.
            IntPtr pBuf = JMarshal.AllocHGlobal((cch + 1) * 2);
            Send(msg, new IntPtr(cch), pBuf);
            string s = Marshal.PtrToStringUni(pBuf);
            JMarshal.FreeHGlobal(pBuf);
            return s;
        }

        // Named messages: wParam = the name (UTF-16), lParam = the value.
        protected int Msg_GetNamedInt32(int msg, string name, int value)
        {
            // The value is both the result when there is no window and the lParam sent.
            return m_hWnd == IntPtr.Zero ? value : SendNamed(msg, name, new IntPtr(value)).ToInt32();
        }

        protected Color Msg_GetNamedColor(int msg, string name, Color dflt)
        {
            if (m_hWnd == IntPtr.Zero)
                return dflt;
            // The default goes out as lParam. The reply is unpacked as 0x00BBGGRR: 0x00336699
            // gives R 0x99, G 0x66 and B 0x33, with alpha 255.
            int cr = SendNamed(msg, name, new IntPtr(JMarshal.ColorToCOLORREF(dflt))).ToInt32();
            return Color.FromArgb(cr & 0xff, (cr >> 8) & 0xff, (cr >> 16) & 0xff);
        }

        /// <summary>
        /// As EM_GETLINE: the buffer's first word holds cch; a reply of 0 (nothing copied) gives null.
        /// </summary>
        protected string Msg_GetNamedString(int msg, string name, int cch)
        {
            if (m_hWnd == IntPtr.Zero)
                return null;
            IntPtr pBuf = JMarshal.AllocHGlobal((cch + 1) * 2);
            // cch is cast to short; 80 writes 80 into a 162-byte buffer.
            Marshal.WriteInt16(pBuf, (short)cch);
            string s = SendNamed(msg, name, pBuf) == IntPtr.Zero ? null : Marshal.PtrToStringUni(pBuf);
            JMarshal.FreeHGlobal(pBuf);
            return s;
        }

        protected void Msg_PutNamedInt32(int msg, string name, int value)
        {
            if (m_hWnd != IntPtr.Zero)
                SendNamed(msg, name, new IntPtr(value));
        }

        protected void Msg_PutNamedColor(int msg, string name, Color value)
        {
            Msg_PutNamedInt32(msg, name, JMarshal.ColorToCOLORREF(value));
        }

        protected void Msg_PutNamedString(int msg, string name, string value)
        {
            if (m_hWnd == IntPtr.Zero)
                return;
            // The value string is freed once the synchronous send returns.
            IntPtr pValue = JMarshal.StringToHGlobal(value);
            SendNamed(msg, name, pValue);
            JMarshal.FreeHGlobal(pValue);
        }

        private IntPtr SendNamed(int msg, string name, IntPtr lParam)
        {
            // The name is copied per call, so repeated named calls each allocate and free a
            // buffer.
            IntPtr pName = JMarshal.StringToHGlobal(name);
            IntPtr Result = Send(msg, pName, lParam);
            JMarshal.FreeHGlobal(pName);
            return Result;
        }
    }
}
