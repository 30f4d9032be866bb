using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using OpenNETCF.Windows.Forms;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// Thin P/Invoke wrapper over the Windows CE coredll and oleaut32 exports; the constants carry
    /// the values those calls expect.
    /// </summary>
    unsafe class WinApi
    {
        #region MEMORY_SIZE
        public const UInt32 LMEM_FIXED = 0x0000;
        public const UInt32 LMEM_MOVEABLE = 0x0002;
        public const UInt32 LMEM_ZEROINIT = 0x0040;
        /// <summary>
        /// LPTR asks LocalAlloc for fixed memory that is zero-filled, so the returned handle can be
        /// used directly as a pointer.
        /// </summary>
        public const UInt32 LPTR = LMEM_FIXED | LMEM_ZEROINIT;
        #endregion

        #region WS_Style
        /// <summary>
        /// WS_POPUP has the top bit set, so it does not fit in an int; cast it with unchecked
        /// before passing it to SetWindowLong.
        /// </summary>
        public const UInt32 WS_POPUP = 0x80000000;
        public const UInt32 WS_CHILD = 0x40000000;
        public const UInt32 WS_VISIBLE = 0x10000000;
        public const UInt32 WS_CLIPSIBLINGS = 0x04000000;
        public const UInt32 WS_CLIPCHILDREN = 0x02000000;
        public const UInt32 WS_BORDER = 0x00800000;
        public const UInt32 WS_VSCROLL = 0x00200000;
        public const UInt32 WS_HSCROLL = 0x00100000;
        public const UInt32 WS_GROUP = 0x00020000;
        public const UInt32 WS_TABSTOP = 0x00010000;
        #endregion

        #region WS_Edit_Style
        public const UInt32 ES_MULTILINE = 0x00000004;
        public const UInt32 ES_AUTOVSCROLL = 0x00000040;
        public const UInt32 ES_AUTOHSCROLL = 0x00000080;
        public const UInt32 ES_NOHIDESEL = 0x00000100;
        #endregion

        #region Find_Flag
        public const UInt32 FR_DOWN = 0x00000001;
        #endregion

        public const UInt32 WS_EX_CLIENTEDGE = 0x00000200;

        #region VK_ButtonFlag
        public const UInt32 VK_LEFT = 0x25;
        public const UInt32 VK_UP = 0x26;
        public const UInt32 VK_RIGHT = 0x27;
        public const UInt32 VK_DOWN = 0x28;
        #endregion

        #region GetWindow_CmdFlag
        public const int GW_HWNDFIRST = 0;
        public const int GW_HWNDLAST = 1;
        public const int GW_HWNDNEXT = 2;
        public const int GW_HWNDPREV = 3;
        public const int GW_OWNER = 4;
        public const int GW_CHILD = 5;
        #endregion

        #region WM_Flag
        public const int WM_SETFOCUS = 0X0007;
        public const int WM_KILLFOCUS = 0X0008;
        public const int WM_SETTEXT = 0X000C;
        public const int WM_PAINT = 0X000F;
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_DRAWITEM = 0x002B;
        public const int WM_KEYFIRST = 0x0100;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        #endregion

        #region PeekMessage_Flag
        public const int PM_REMOVE = 0x0001;
        #endregion

        #region GetDeviceCaps_Flags
        public const int LOGPIXELSY = 90;
        #endregion

        #region SetWindowLong_Flags
        /// <summary>
        /// Negative indexes select the style words rather than a byte offset into extra window
        /// memory.
        /// </summary>
        public const int GWL_STYLE = (-16);
        public const int GWL_EXSTYLE = (-20);
        #endregion

        #region SetWindowPos_Flags
        public const UInt32 SWP_NOSIZE = 0x0001;
        public const UInt32 SWP_NOMOVE = 0x0002;
        public const UInt32 SWP_NOZORDER = 0x0004;
        public const UInt32 SWP_FRAMECHANGED = 0x0020;
        #endregion

        #region MSG_Flags
        public const int WM_USER = 0x0400;
        /// <summary>
        /// Rich-edit messages are numbered from WM_USER, e.g. EM_EXSETSEL = 0x0400 + 55 = 0x437.
        /// </summary>
        public const int EM_EXGETSEL = WM_USER + 52;
        public const int EM_EXLINEFROMCHAR = WM_USER + 54;
        public const int EM_EXSETSEL = WM_USER + 55;
        public const int EM_GETSELTEXT = WM_USER + 62;
        public const int EM_FINDTEXTEXW = WM_USER + 124;
        public const int EM_FINDNCODEEXW = WM_USER + 125;
        /// <summary>
        /// These plain edit-control messages sit below WM_USER and are given as decimal values.
        /// </summary>
        public const int EM_GETMODIFY = (184);
        public const int EM_SETMODIFY = (185);
        public const int EM_GETLINECOUNT = (186);
        public const int EM_REPLACESEL = (194);
        public const int EM_GETLINE = (196);



        #endregion

        #region All Function
        #region s_GINF_E_32_GCHZDefDll_c WinApi輔助函式
        /// <summary>
        /// The uBytes argument is Int32 here, so sizes above int.MaxValue cannot be requested.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern IntPtr LocalAlloc(UInt32 uFlags, Int32 uBytes);

        [DllImport("coredll.dll")]
        public static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("coredll.dll")]
        public static extern IntPtr LocalReAlloc(IntPtr hMem, Int32 uBytes, UInt32 uFlags);

        [DllImport("coredll.dll")]
        public static extern int SystemTimeToFileTime(IntPtr lpSystemTime, ref long lpFileTime);
        #endregion
        #region s_Frame_E_32_WindowEdit_h WinApi輔助函式
        [DllImport("coredll.dll")]
        public static extern IntPtr GetWindow(
            IntPtr hwnd,                          //[in]  handle to the original window
            int wCmd);                        //[in]  relationship between the original and the enumerated window

        /// <summary>
        /// Calls bind to the W exports explicitly, so strings marshal as UTF-16; sb needs a
        /// capacity of at least cch.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "GetWindowTextW")]
        public static extern Int32 GetWindowText(
            IntPtr hwnd,                          //[in]  handle to the window whose title is to be copied
            StringBuilder sb,
            int cch			                //[in]  maximum number of characters to copy to the buffer
            );

        [DllImport("coredll.dll", EntryPoint = "FindWindowW")]
        public static extern IntPtr FindWindow(
            string lpClassName,                   //[in]  lpointer to class name
            string lpWindowName);             //[in]  pointer to window name

        [DllImport("coredll.dll", EntryPoint = "CreateWindowExW")]
        public static extern IntPtr CreateWindowEx(
            UInt32 dwExStyle,                     // extended window style
            string ClassName,                     // pointer to registered class name
            string WindowName,                    // pointer to window name
            UInt32 dwStyle,                       // window style
            int X,                         // horizontal position of window
            int Y,                         // vertical position of window
            int nWidth,                    // window width
            int nHeight,                   // window height
            IntPtr hParent,                      // handle to parent or owner window
            int hMenu,                     // handle to menu, or child-window identifier
            int hInstance,                 // handle to application instance
            IntPtr lpParam);                     // pointer to window-creation data

        [DllImport("coredll.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(
            IntPtr hWnd,                          //[in]  handle to window
            int Msg,                          //[in]  message
            IntPtr WParam,                        //[in]  first message parameter
            IntPtr LParam);                       //[in]  second message parameter

        /// <summary>
        /// With PM_REMOVE in RmArg, the message is taken off the queue and will not be dispatched
        /// again.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool PeekMessage(
            out LPMSG Msg,                //[in,out] MSG structure
            IntPtr hWnd,                          // handle to the window whose messages are to be retrieved
            UInt32 wMsgFilterMin,             // first message
            UInt32 wMsgFilterMax,             // last message
            UInt32 RmArg                      // removal flags
            );

        [DllImport("coredll.dll")]
        public static extern IntPtr SetFocus(
            IntPtr hWnd                         //[in]  handle to the window that will receive the keyboard input
            );

        /// <summary>
        /// Each handle from GetDC must be handed back with ReleaseDC on the same window.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern IntPtr GetDC(
            IntPtr hWnd                         //[in]  handle to DC
            );

        [DllImport("coredll.dll")]
        public static extern int ReleaseDC(
            IntPtr hWnd,                        //[in]  handle to window
            IntPtr hDC                          //[in]  handle to DC
            );

        [DllImport("coredll.dll")]
        public static extern int GetDeviceCaps(
            IntPtr hDC,                        //[in]  handle to DC
            int nIndex                      //[int]index of value to return
            );

        [DllImport("coredll.dll", EntryPoint = "GetWindowLongW")]
        public static extern int GetWindowLong(
            IntPtr hWnd,                        //[in]  handle to window
            int nIndex                      //[in]  offset of value to retrieve
            );

        [DllImport("coredll.dll", EntryPoint = "SetWindowLongW")]
        public static extern int SetWindowLong(
            IntPtr hWnd,                        //[in]  handle to window
            int nIndex,                     //[in]  offset of value to set
            int dwNewLong                   //[in]	New value
            );

        [DllImport("coredll.dll")]
        public static extern int SetWindowPos(
            IntPtr hWnd,                        //[in]  handle to window
            IntPtr hWndInsertAfter,             //[in]  placement-order handle
            int X,                         //[in]  horizontal position
            int Y,                         //[in]  vertical position
            int cx,                        //[in]  width
            int cy,                        //[in]  height
            UInt32 uFlags                     //[in]  window-positioning options
            );

        [DllImport("coredll.dll")]
        public static extern int IsWindowVisible(
            IntPtr hWnd                         //[in]  handle to window
            );
        #endregion

        /// <summary>
        /// These OLE helpers come from oleaut32.dll and not from coredll.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern int VariantInit(IntPtr pvarg);
        [DllImport("oleaut32.dll")]
        public static extern int VariantClear(IntPtr pvarg);
        [DllImport("oleaut32.dll")]
        public static extern IntPtr SysAllocString(string sz);
        #endregion
    }
}
