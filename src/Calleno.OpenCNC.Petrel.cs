/*
 * Wraps the soft input panel calls in coredll.dll to show, hide, toggle, choose and move the
 * on-screen input method. SwitchIM and SetIMPos share the static CallenoSI buffer. Each one sets
 * cbSize, reads the current panel state with SipGetInfo, changes it, and then acts on it. When
 * SwitchIM shows the panel, it selects the fixed keyboard GUID first, so turning the panel on
 * always brings up that keyboard.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Calleno.OpenCNC
{
    /// <summary>
    /// 輸入法控制的外接型API
    /// </summary>
    public class CallenoSIP
    {
        struct RECT
        {
            public int left, top, right, bottom;
        }

        /// <summary>
        /// Field order and sizes follow the native panel info record, which is read and written
        /// whole by reference. pvImData is declared as a 32-bit int.
        /// </summary>
        struct SIPINFO
        {
            public int cbSize, fdwFlags;
            public RECT rcVisibleDesktop, rcSipRect;
            public int dwImDataSize, pvImData;
        }

        enum SIPStatus
        {
            SIPF_OFF = 0x00000000,
            SIPF_ON = 0x00000001,
        }

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        extern private static int SipShowIM(SIPStatus i);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        extern private static int SipSetCurrentIM([MarshalAs(UnmanagedType.LPArray
            , SizeConst = 16, ArraySubType = UnmanagedType.I1)] byte[] ClsID);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        extern private static bool SipGetInfo(ref SIPINFO pSipInfo);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        extern private static bool SipSetInfo(ref SIPINFO pSipInfo);

        /// <summary>
        /// Shared by SwitchIM and SetIMPos, and both refill it from SipGetInfo before they use it.
        /// </summary>
        static SIPINFO CallenoSI;

        public static void ShowIM(Boolean ShowStatus)
        {
            if (ShowStatus)
                SipShowIM(SIPStatus.SIPF_ON);
            else
                SipShowIM(SIPStatus.SIPF_OFF);
        }

        public static void SwitchIM()
        {
            Boolean rc = true;
            Boolean ShowStatus = false;
            // cbSize has to hold the managed size of SIPINFO before SipGetInfo is called on the
            // buffer.
            CallenoSI.cbSize = Marshal.SizeOf(typeof(SIPINFO));
            rc = SipGetInfo(ref CallenoSI);
            if (rc == false)
                return;
            // ShowStatus is true when the ON bit is clear, meaning the panel is hidden now, so the
            // call flips the current state.
            ShowStatus = ((CallenoSI.fdwFlags & (int)SIPStatus.SIPF_ON) == (int)SIPStatus.SIPF_OFF) ? true : false;

            if (ShowStatus)
                SetCurrentIMToCalleno();
            ShowIM(ShowStatus);
        }

        //先設定鍵盤的{C8311F61-12DF-4107-B5EA-B0B0D55CEC50}
        public static void SetCurrentIMToCalleno()
        {
            // Guid.ToByteArray returns 16 bytes, which matches the SizeConst on SipSetCurrentIM.
            Guid KeyboardGuid = new Guid("C8311F61-12DF-4107-B5EA-B0B0D55CEC50");
            SipSetCurrentIM(KeyboardGuid.ToByteArray());
        }

        public static void SetIMPos(int left, int top)
        {
            CallenoSI.cbSize = Marshal.SizeOf(typeof(SIPINFO));
            SipGetInfo(ref CallenoSI);
            // Moves the rectangle just read to (left, top), keeping its width and height.
            CallenoSI.rcSipRect.bottom += top - CallenoSI.rcSipRect.top;
            CallenoSI.rcSipRect.right += left - CallenoSI.rcSipRect.left;
            // Right and bottom are shifted using the old left and top, which are overwritten only
            // afterwards. Example: a panel at 10,20 to 110,80 moved to 0,0 ends at 0,0 to 100,60.
            CallenoSI.rcSipRect.top = top;
            CallenoSI.rcSipRect.left = left;
            SipSetInfo(ref CallenoSI);
        }
    }
}
//$INSERT_ENDOFFILE$
