/*
 * Declares platform-invoke bindings into OCUSER.dll. Each one is found by export ordinal (the "#n"
 * EntryPoint) rather than by function name. They fall into groups: drawing on a window handle,
 * canvas drawing, path simulation, browser pages and properties, resource directories, and CNC
 * device strings. The class has no logic of its own: callers pass window handles, raw pointers and
 * buffers they size themselves. Declarations marked CharSet.Unicode marshal string and
 * StringBuilder parameters as UTF-16. The declarations without that setting take no string
 * parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// No access modifier is given, so the class is internal and these bindings can be reached only
    /// from inside this assembly.
    /// </summary>
    class OcUser
    {
        /// <summary>
        /// Points are passed as a raw pointer plus a count. The caller must keep that memory
        /// allocated, or pinned, until the call returns.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#265")]
        public static extern int OCUser_Polyline(IntPtr hwnd, IntPtr lppt, int cPoints);
        [DllImport("OCUSER.dll", EntryPoint = "#266")]
        public static extern int OCUser_Polygon(IntPtr hwnd, IntPtr lppt, int cPoints);
        /// <summary>
        /// The rectangle is a raw IntPtr, so the caller must allocate and fill the native rectangle
        /// itself.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#267")]
        public static extern int OCUser_DrawText(IntPtr hwnd, string lpString, int nCount, IntPtr lpRect, uint uFormat);
        /// <summary>
        /// Colors pass as uint in both directions. Each Set call also returns a uint, as the Get
        /// calls do.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#268")]
        public static extern uint OCUser_SetTextColor(IntPtr hwnd, uint crColor);
        [DllImport("OCUSER.dll", EntryPoint = "#284")]
        public static extern uint OCUser_GetTextColor(IntPtr hwnd);

        [DllImport("OCUSER.dll", EntryPoint = "#269")]
        public static extern uint OCUser_SetFillColor(IntPtr hwnd, uint crColor);
        [DllImport("OCUSER.dll", EntryPoint = "#270")]
        public static extern uint OCUser_GetFillColor(IntPtr hwnd);

        [DllImport("OCUSER.dll", EntryPoint = "#271")]
        public static extern uint OCUser_SetLineColor(IntPtr hwnd, uint crColor);
        [DllImport("OCUSER.dll", EntryPoint = "#272")]
        public static extern uint OCUser_GetLineColor(IntPtr hwnd);

        /// <summary>
        /// Flush and EraseBackground take only the window handle and return nothing.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#283")]
        public static extern void OCUser_Flush(IntPtr hwnd);
        [DllImport("OCUSER.dll", EntryPoint = "#285")]
        public static extern void OCUser_EraseBackground(IntPtr hwnd);

        /// <summary>
        /// The string return value is marshaled from a native pointer, which the runtime frees with
        /// CoTaskMemFree after copying it. buffsize is passed by ref, so the native side can read
        /// the capacity and write back a size.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#376", CharSet = CharSet.Unicode)]
        public static extern string OCUser_DesFileToBuff(string FileName, byte[] buff, ref ulong buffsize, string key, string DecryptKey);

        /// <summary>
        /// The caller supplies both StringBuilders with enough capacity and passes matching
        /// nNameLength and nBlockLength values. CurLineNo is written back through ref.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#367", CharSet = CharSet.Unicode)]
        public static extern int MultiTCPGetCncCurBlock(IntPtr lpLinkHandle, StringBuilder lpCurProgramName, int nNameLength,
                                                                          ref int CurLineNo,
                                                                          StringBuilder lpCurBlock, int nBlockLength);
        /// <summary>
        /// The progress delegate is marshaled as a function pointer. It must stay referenced until
        /// the export finishes with it, or the garbage collector may reclaim it.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#363", CharSet = CharSet.Unicode)]
        public static extern int HugeFile_Export(
            string szSrc,                           //[in] source File
            string szDst,                           //[in] destination File
            HugeFile.ProgressFn lpFn                // [in] progress function pointer
        );

        #region OcCanvas

        [DllImport("OCUSER.dll", EntryPoint = "#273")]
        public static extern void OCCanvas_BeginDraw(IntPtr hwnd);
        [DllImport("OCUSER.dll", EntryPoint = "#274")]
        public static extern void OCCanvas_EndDraw(IntPtr hwnd);
        [DllImport("OCUSER.dll", EntryPoint = "#275")]
        public static extern void OCCanvas_DrawFrame(IntPtr hwnd);
        [DllImport("OCUSER.dll", EntryPoint = "#276")]
        public static extern void OCCanvas_DrawGrid(IntPtr hwnd);
        /// <summary>
        /// Canvas drawing takes the same pointer-plus-count form as the window-level Polyline and
        /// Polygon above.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#277")]
        public static extern int OCCanvas_Polyline(IntPtr hwnd, IntPtr lpPoints, int nCount);
        [DllImport("OCUSER.dll", EntryPoint = "#278")]
        public static extern int OCCanvas_Polygon(IntPtr hwnd, IntPtr lpPoints, int nCount);
        /// <summary>
        /// BOOL
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#279")]
        public static extern int OCCanvas_FillCircle(IntPtr hwnd, double cx, double cy, double cz, double radius);
        /// <summary>
        /// The matrix goes through a raw pointer. The caller owns that buffer, and it must be large
        /// enough for whatever the native side reads or writes.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#280")]
        public static extern void OCCanvas_GetObjectMatrix(IntPtr hwnd, IntPtr lpMatrix);
        [DllImport("OCUSER.dll", EntryPoint = "#281")]
        public static extern void OCCanvas_PutObjectMatrix(IntPtr hwnd, IntPtr lpMatrix);
        [DllImport("OCUSER.dll", EntryPoint = "#282")]
        public static extern void OCCanvas_LPtoDP(IntPtr hwnd, IntPtr lpPoint3d);

        #endregion OcCanvas

        #region PathSimu

        [DllImport("OCUSER.dll", EntryPoint = "#201")]
        public static extern int OCPathSimu_GetPosition(IntPtr hwnd, int nIndex);
        /// <summary>
        /// lpVal is a raw pointer, so the caller must supply a buffer that fits the value stored at
        /// that index.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#202")]
        public static extern int OCPathSimu_GetGlobalVar(IntPtr hwnd, int index, IntPtr lpVal);
        [DllImport("OCUSER.dll", EntryPoint = "#203")]
        public static extern uint OCPathSimu_GetSequenceNo(IntPtr hwnd);
        [DllImport("OCUSER.dll", EntryPoint = "#204")]
        public static extern uint OCPathSimu_GetLineNo(IntPtr hwnd);
        /// <summary>
        /// lpBuffer needs a capacity of at least nLength characters, and nLength tells the native
        /// side where to stop writing.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#205")]
        public static extern uint OCPathSimu_GetProgramName(IntPtr hwnd, StringBuilder lpBuffer, int nLength);
        /// <summary>
        /// The four int bounds are passed by value, in this order: two N values and then two L
        /// values.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#219")]
        public static extern void OCPathSimu_SetDrawRange(IntPtr hwnd, int nStart_N, int nEnd_N, int nStart_L, int nEnd_L);
        [DllImport("OCUSER.dll", EntryPoint = "#220")]
        public static extern uint OCPathSimu_isUndoEnable(IntPtr hwnd);
        [DllImport("OCUSER.dll", EntryPoint = "#221")]
        public static extern int OCPathSimu_GetAxisName(IntPtr hwnd, int nIndex);

        #endregion PathSimu

        #region OcBrowser

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#206")]
        public static extern int OCBrowser_PutProperty(IntPtr hwnd, string lpszName, string lpszValue);
        /// <summary>
        /// Here the caller passes the buffer and its length; the uint result is returned separately
        /// from the text.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#207")]
        public static extern uint OCBrowser_GetProperty(IntPtr hwnd, string lpszName, StringBuilder lpBuffer, int nLength);
        /// <summary>
        /// Values go through raw pointers, not strings, so the caller decides the memory layout and
        /// owns it.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#208")]
        public static extern void OCBrowser_PutValue(IntPtr hwnd, string lpszName, IntPtr lpNewVal);
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#209")]
        public static extern void OCBrowser_GetValue(IntPtr hwnd, string lpszName, IntPtr lpVal);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#210")]
        public static extern void OCBrowser_NewPage(IntPtr hwnd, string lpszPageName, string lpszPageType);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#211")]
        public static extern void OCBrowser_NewComponent(IntPtr hwnd, string lpszName, string lpszComponentType);

        /// <summary>
        /// Takes an item name, an attribute, a value and an index, all passed by value, with the
        /// strings in UTF-16.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#217")]
        public static extern void OCBrowser_PutItemToListitem(IntPtr hwnd, string szName, string szAttr, string szVal, int nIndex);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#218")]
        public static extern void OCBrowser_ClearListitem(IntPtr hwnd, string szName);
        #endregion OcBrowser

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#368")]
        public static extern void OCFenubar_CopyBtn(IntPtr hwnd, string srcBtnName, string desFenuName, int desPos);

        /// <summary>
        /// With default marshaling, isPrefix goes as a 4-byte Win32 BOOL. crText is declared int,
        /// unlike the uint colors used elsewhere.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#369")]
        public static extern void OCText_AddKeyword(IntPtr hwnd, string keyword, bool isPrefix, int crText);
        #region ResMgr
        /// <summary>
        /// The caller sizes lpBuffer and passes that size as nLength, and the Int32 result is
        /// returned separately.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#192")]
        public static extern Int32 NcGetDirs(String lpszName, StringBuilder lpBuffer, Int32 nLength, String KeyName);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#193")]
        public static extern Int32 MMIGetDirs(String lpszName, StringBuilder lpBuffer, Int32 nLength);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#231")]
        public static extern void ResMgr_PutFilenameFilter(String lpszFilter);

        /// <summary>
        /// Get fills a caller-sized StringBuilder, while the matching Put takes a plain string.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#232")]
        public static extern void ResMgr_GetFilenameFilter(StringBuilder lpBuffer, Int32 nLength);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#214")]
        public static extern void ResMgr_GetCommonDirectory(StringBuilder lpBuffer, Int32 nLength);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#215")]
        public static extern void ResMgr_GetLocaleDirectory(StringBuilder lpBuffer, Int32 nLength);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#360")]
        public static extern void ResMgr_AddRes(String lpszDirectory);

        /// <summary>
        /// Takes no arguments at all.
        /// </summary>
        [DllImport("OCUSER.dll", EntryPoint = "#361")]
        public static extern void ResMgr_ClearRes();
        #endregion ResMgr

        #region CncDevice
        /// <summary>
        /// Reads a device by name and format into a caller buffer bounded by nLength. The matching
        /// PutString sends the new value as a plain string.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#263")]
        public static extern int CncDevice_GetString(string szDeviceName, string szFormat,
                                       StringBuilder lpBuffer, int nLength);

        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#264")]
        public static extern int CncDevice_PutString(string szDeviceName, string szFormat, string szNewValue);
        #endregion CncDevice

        /// <summary>
        /// Takes one file name string and returns an int.
        /// </summary>
        [DllImport("OCUSER.dll", CharSet = CharSet.Unicode, EntryPoint = "#370")]
        public static extern int JXMLPreConfig_UpdateFileName(string szPreConfigFileName);

    }
}
