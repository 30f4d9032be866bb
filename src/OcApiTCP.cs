/*
 * Wraps OCAPI.dll TCP functions, imported by ordinal, in static helpers that turn native integer
 * results into booleans or enums for connecting, disconnecting, checking remote files and folders,
 * and creating, copying, moving, deleting and installing. The static constructor wraps private
 * handlers in delegates kept in static fields and registers them natively, so native callbacks
 * reach the On... methods, which forward retry notifications to the public events. Event
 * subscribers live in private multicast fields guarded by synchronized accessors. Two nested
 * FileTransfer subclasses choose the download or send entry point for a transfer. Many helpers
 * pass IntPtr.Zero as the link handle, which the native comments call the default connection.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    public class OcApiTCP
    {
        /// <summary>
        /// Connect treats any nonzero return as failure.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#401", CharSet = CharSet.Unicode)]
        public static extern int OCAPITCPInit(string Address,int TimeOut);

        /// <summary>
        /// Takes an address rather than a link handle; the version and error come back through the
        /// ref arguments.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#406", CharSet = CharSet.Unicode)]
        public static extern int GetRemoteKernelServerVersion(string ServerAddress, uint TimeOut, ref uint ServerVersion, ref TErrorCode ErrorCode);

        /// <summary>
        /// Fills the caller's buffer with the address, up to nLengthToRead characters, and sets
        /// Flag; the IsTCPMode wrappers check only Flag.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#403", CharSet = CharSet.Unicode)]
        extern static int OCAPIIsTCPMode(ref int Flag, StringBuilder Address, int nLengthToRead, ref int lpnLengthRead);

        [DllImport("OCAPI.dll", EntryPoint = "#404")]
        extern static void OCAPITCPUnInit();

        /// <summary>
        /// isConnected counts only a return of exactly 1 as connected.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#405", CharSet = CharSet.Unicode)]
        extern static int OCAPITCPIsConnect();

        /// <summary>
        /// Native code keeps the delegate as a callback, so the delegate must stay referenced; the
        /// static constructor keeps it in m_Retried.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#412", CharSet = CharSet.Unicode)]
        extern static int SetTCPRetriedCallback(OCAPIRetriedEventHandler lpfnListener);

        [DllImport("OCAPI.dll", EntryPoint = "#432", CharSet = CharSet.Unicode)]
        extern static int SetTCPConfirmRetryCallback(OCAPIConfirmRetryEventHandler lpfnListener);

        [DllImport("OCAPI.dll", EntryPoint = "#440", CharSet = CharSet.Unicode)]
        extern static int OCAPIFileExists(string FileName, ref int IsExists, ref TErrorCode ErrorCode);

        [DllImport("OCAPI.dll", EntryPoint = "#441", CharSet = CharSet.Unicode)]
        extern static int OCAPIDirExists(string DirName, ref int IsExists, ref TErrorCode ErrorCode);

        /// <summary>
        /// Used by InternalConnect; same zero-means-success convention as OCAPITCPInit.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#443", CharSet = CharSet.Unicode)]
        extern static int OCAPITCPInitEx(string szAddress, int nTimeOut, string szInternalKey);

        /// <summary>
        /// Takes a raw function pointer, so callers convert their delegate with
        /// Marshal.GetFunctionPointerForDelegate first.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#1411", CharSet = CharSet.Unicode)]
        extern static int MultiTCPSetRetryingCallback(IntPtr lpLinkHandle, IntPtr lpfnListener);

        /// <summary>
        /// Subscriber lists for the public events; each stays null until something subscribes, and
        /// the On... methods check for null before invoking.
        /// </summary>
        private static RetryingEventHandler m_TCPRetryingHandler;
        private static RetriedEventHandler m_TCPRetriedHandler;
        private static ConfirmRetryEventHandler m_TCPConfirmRetryHandler;
        private static KernelInitFalseEventHandler m_KernelInitFalseHandler;
        /// <summary>
        /// Synchronized on a static accessor locks the type, so concurrent adds and removes are
        /// serialized; the On... methods read the fields without taking that lock.
        /// </summary>
        public static event RetryingEventHandler TCPRetrying
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_TCPRetryingHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_TCPRetryingHandler -= value; }
        }
        public static event RetriedEventHandler TCPRetried
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_TCPRetriedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_TCPRetriedHandler -= value; }
        }
        public static event ConfirmRetryEventHandler TCPConfirmRetry
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_TCPConfirmRetryHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_TCPConfirmRetryHandler -= value; }
        }
        public static event KernelInitFalseEventHandler KernelInitFalse
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KernelInitFalseHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KernelInitFalseHandler -= value; }
        }
        /// <summary>
        /// Delegates handed to native code; keeping them in static fields stops the garbage
        /// collector from freeing them while native code still holds their pointers.
        /// </summary>
        private static OCAPIRetryingEventHandler m_Retrying;
        private static OCAPIRetriedEventHandler m_Retried;
        private static OCAPIConfirmRetryEventHandler m_ConfirmRetry;

        /// <summary>
        /// Read and written only through RetriedTime in this class.
        /// </summary>
        static uint uiAutoRetriedTime;

        public static uint RetriedTime
        {
            get
            {
                return uiAutoRetriedTime;
            }
            set
            {
                uiAutoRetriedTime = value;
            }
        }

        /// <summary>
        /// Result type of InitOcFormLibrary and QueryRemoteCNCatLan, which pass OcApi's results
        /// through.
        /// </summary>
        public enum TInitialErrorCode : byte
        {
            OK = 0,
            FAIL = 1,
            FINDANOTHERCNC = 2,
            FINDMULTICNC = 3,
            USERCANCEL = 4,
            TIMEOUT = 5,
            DELAYTIMEFAIL = 6
        }

        /// <summary>
        /// Each group value covers the bits of the group's members, e.g. Timeout 0xB000 &amp;
        /// IOError 0xF000 = 0xB000 and HostNotFound 0x0100 &amp; ConnectionError 0x0F00 = 0x0100.
        /// </summary>
        public enum TErrorCode : ushort
        {
            Ok = 0x0000,                // 成功
            InterfaceError = 0x000F,    // 其他錯誤

            UnknownError = 0x0001,
            InitialError = 0x0002,
            SocketError = 0x0003,
            BufferError = 0x0004,
            SystemNoBuf = 0x0005,
            WouldBlock = 0x0006, // Pause then notify
            UserCancel = 0x0007,
            FileIOError = 0x0008,

            InvalidSetting = 0x00F0,
            InvalidAddress = 0x0010,
            InvalidParameter = 0x0020,
            PortInUsed = 0x0030,

            ConnectionError = 0x0F00,
            HostNotFound = 0x0100,
            NameServerError = 0x0200,
            ConnectionRefused = 0x0300,
            NetUnreachable = 0x0400,
            HostUnreachable = 0x0500,
            NotConnected = 0x0600,
            NotListening = 0x0700,

            IOError = 0xF000,
            ConnectionAborted = 0x1000,
            ConnectionReset = 0x2000,
            NetReset = 0x3000,
            MessageTooLong = 0x4000,
            RecvBufTooShort = 0x5000,
            RecvCheckSumError = 0x6000,
            RecvInvalidCmd = 0x8000,
            TimeoutDropped = 0xA000,
            Timeout = 0xB000,
            Closed = 0xC000,

            FileTransferFail = 0xD000,
        }

        /// <summary>
        /// Native retrying callback. The int cancel flag becomes a bool, every subscriber gets the
        /// same variable by ref so a later one sees an earlier one's change, and the final value
        /// goes back as 1 or 0. With no subscribers a native value such as 5 is written back as 1.
        /// </summary>
        protected internal static void OnTCPRetrying(IntPtr lpSender,TErrorCode uErrorNO,IntPtr lpFunctionName,ref int bCancel)
        {
            bool Temp = bCancel == 0 ? false : true;
            if (m_TCPRetryingHandler != null)
            {
                try
                {
                    m_TCPRetryingHandler(uErrorNO, Marshal.PtrToStringUni(lpFunctionName), ref Temp);
                }
                catch (Exception e)
                {
                    // A throwing subscriber stops the remaining ones and is reported in a message
                    // box instead of propagating into the native caller; any cancel value it set
                    // before throwing is still written back.
                    MessageBox.Show(String.Format("Unhandled exception caugth by TCPRetrying\n\nSource: {0}\n\nMessage: {1}", e.StackTrace, e.Message), "Error");
                }
            }
            bCancel = Temp == true ? 1 : 0;
        }

        /// <summary>
        /// Native retried callback; the function name arrives as a UTF-16 pointer and is converted
        /// before subscribers see it, and lpSender is dropped.
        /// </summary>
        protected internal static void OnTCPRetried(IntPtr lpSender,IntPtr lpFunctionName)
        {
            if (m_TCPRetriedHandler != null)
            {
                try
                {
                    m_TCPRetriedHandler(Marshal.PtrToStringUni(lpFunctionName));
                }
                catch (Exception e)
                {
                    MessageBox.Show(String.Format("Unhandled exception caugth by TCPRetried\n\nSource: {0}\n\nMessage: {1}", e.StackTrace, e.Message), "Error");
                }
            }
        }

        /// <summary>
        /// Native confirm-retry callback; passes bSuccess through and reports subscriber exceptions
        /// the same way as OnTCPRetrying.
        /// </summary>
        protected internal static void OnTCPConfirmRetry(IntPtr lpSender,bool bSuccess)
        {
            if (m_TCPConfirmRetryHandler != null)
            {
                try
                {
                    m_TCPConfirmRetryHandler(bSuccess);
                }
                catch (Exception e)
                {
                    MessageBox.Show(String.Format("Unhandled exception caugth by TCPConFirmRetry\n\nSource: {0}\n\nMessage: {1}", e.StackTrace, e.Message), "Error");
                }
            }
        }

        /// <summary>
        /// Unlike the other On... methods this one has no try/catch, so a subscriber's exception
        /// reaches whoever calls it.
        /// </summary>
        protected internal static void OnKernelInitFalse()
        {
            if (m_KernelInitFalseHandler != null)
            {
                m_KernelInitFalseHandler();
            }
        }

        /// <summary>
        /// Signatures the native library calls back with; they mirror the public delegates but use
        /// raw pointers and an int cancel flag.
        /// </summary>
        private delegate void OCAPIRetryingEventHandler(IntPtr lpSender, TErrorCode uErrorNO, IntPtr lpFunctionName, ref int bCancel);
        private delegate void OCAPIRetriedEventHandler(IntPtr lpSender, IntPtr lpFunctionName);
        private delegate void OCAPIConfirmRetryEventHandler(IntPtr lpSender, bool bSuccess);

        /// <summary>
        /// Registers the shared retrying handler for a specific link handle; the static constructor
        /// normally has already created m_Retrying, so the same delegate instance is reused for
        /// every link.
        /// </summary>
        public static int TCPSetRetryingCallback(IntPtr lpLinkHandle)
        {
            if (m_Retrying == null)
            {
                m_Retrying = new OCAPIRetryingEventHandler(OnTCPRetrying);
            }

            return MultiTCPSetRetryingCallback(lpLinkHandle, Marshal.GetFunctionPointerForDelegate(m_Retrying));
        }

        public delegate void RetryingEventHandler(TErrorCode uErrorNO, string lpFunctionName, ref bool bCancel);
        public delegate void RetriedEventHandler(string lpFunctionName);
        public delegate void ConfirmRetryEventHandler(bool bSuccess);
        public delegate void KernelInitFalseEventHandler();

        public delegate void FileTransferUpdateProgress(int nCurrent, int nTotal);
        public delegate void FileTransferStoppedEventHandler(TErrorCode nErrorNum);

        /// <summary>
        /// Runs once before the first use of the class, registering all three handlers for the
        /// default link (IntPtr.Zero); each delegate is stored in its static field before its
        /// pointer is handed out.
        /// </summary>
        static OcApiTCP()
        {
            m_Retrying = new OCAPIRetryingEventHandler(OnTCPRetrying);
            MultiTCPSetRetryingCallback(IntPtr.Zero, Marshal.GetFunctionPointerForDelegate(m_Retrying));

            m_Retried = new OCAPIRetriedEventHandler(OnTCPRetried);
            SetTCPRetriedCallback(m_Retried);

            m_ConfirmRetry = new OCAPIConfirmRetryEventHandler(OnTCPConfirmRetry);
            SetTCPConfirmRetryCallback(m_ConfirmRetry);
        }

        /// <summary>
        /// Address is always overwritten with whatever text the native call left in the
        /// 256-character buffer, even when the result is false. The native return value is not
        /// checked, so a failed call leaves the flag at 0 and gives false.
        /// </summary>
        public static bool IsTCPMode(ref string Address)
        {
            int nIsTCPMode = 0;
            int nLengthRead = 0;

            StringBuilder sbAddress = new StringBuilder(256);
            OcApiTCP.OCAPIIsTCPMode(ref nIsTCPMode, sbAddress, sbAddress.Capacity, ref nLengthRead);
            Address = sbAddress.ToString();

            if (nIsTCPMode == 1)
                return true;

            return false;
        }

        /// <summary>
        /// Same query as the overload above, with the address buffer filled and thrown away.
        /// </summary>
        public static bool IsTCPMode()
        {
            int nIsTCPMode = 0;
            int nLengthRead = 0;

            StringBuilder sbAddress = new StringBuilder(256);
            OcApiTCP.OCAPIIsTCPMode(ref nIsTCPMode, sbAddress, sbAddress.Capacity, ref nLengthRead);

            if (nIsTCPMode == 1)
                return true;

            return false;
        }

        /// <summary>
        /// Returns false both when the native call fails and when the file is absent; only a flag
        /// of exactly 1 means it exists, and the error code is not passed on.
        /// </summary>
        public static bool TCPFileExists(string szFileName)
        {
            int nIsExists = 0;
            TErrorCode nErrCode = TErrorCode.Ok;

            if (OcApiTCP.OCAPIFileExists(szFileName, ref nIsExists, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsExists == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rules as TCPFileExists: a failed call and a missing folder both give false.
        /// </summary>
        public static bool TCPDirExists(string szDirName)
        {
            int nIsExists = 0;
            TErrorCode nErrCode = TErrorCode.Ok;

            if (OcApiTCP.OCAPIDirExists(szDirName, ref nIsExists, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsExists == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Install and MultiTCPInstall cast the native int directly, so a return outside these
        /// values comes back as an unnamed numeric TModifyError.
        /// </summary>
        public enum TModifyError : uint
        {
            Success,
            Fail = 0x01,
            NotSupport = 0x02,
            Wait = 0x03,
            HadDown = 0x04,
            AccessDeny = 0x05
        }

        /// <summary>
        /// Each member is a single bit, so combinations such as PLC | MACRO = 0x09 can be formed
        /// and passed on as one uint.
        /// </summary>
        public enum TModifyMethods : uint
        {
            PLC = 0x01,
            PARAMETER = 0x02,
            SERIALPARAMETER = 0x04,
            MACRO = 0x08,
            REGISTRY = 0x10,
            NCFILE = 0x20,
            OCRES = 0x40,
            PLUGIN = 0x80,
            HISTORYALARM = 0x100,
            OPLOG = 0x200,
            MHSHP = 0x400,
            SOFTWARE = 0x800,
            GNCFILE = 0x1000,
            USER = 0x2000,
            SYSDATA = 0x4000
        }

        /// <summary>
        /// True only when the native call returns 0 and sets the success flag to any nonzero value;
        /// the same rule holds for copy, move and delete. The exists checks instead require exactly
        /// 1.
        /// </summary>
        public static bool TCPFileNew(string szFileName)
        {
            int nIsSuccess = 0;
            TErrorCode nErrCode = TErrorCode.Ok;
            if (MultiTCPFileNew(IntPtr.Zero, szFileName, ref nIsSuccess, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsSuccess != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the default link; failure of the call and an unsuccessful copy both give false.
        /// </summary>
        public static bool TCPFileCopy(string szSrcFileName, string szDstFileName)
        {
            int nIsSuccess = 0;
            TErrorCode nErrCode = TErrorCode.Ok;
            if (MultiTCPFileCopy(IntPtr.Zero, szSrcFileName, szDstFileName, ref nIsSuccess, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsSuccess != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the default link; failure of the call and an unsuccessful move both give false.
        /// </summary>
        public static bool TCPFileMove(string szSrcFileName, string szDstFileName)
        {
            int nIsSuccess = 0;
            TErrorCode nErrCode = TErrorCode.Ok;
            if (MultiTCPFileMove(IntPtr.Zero, szSrcFileName, szDstFileName, ref nIsSuccess, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsSuccess != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Default-link form of the overload below.
        /// </summary>
        public static bool TCPFileDelete(string FileName)
        {
            int nIsSuccess = 0;
            TErrorCode nErrCode = TErrorCode.Ok;
            if (MultiTCPFileDelete(IntPtr.Zero, FileName, ref nIsSuccess, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsSuccess != 0)
            {
                return true;
            }
            return false;
        }

        public static bool TCPFileDelete(IntPtr lpLinkHandle, string FileName)
        {
            int nIsSuccess = 0;
            TErrorCode nErrCode = TErrorCode.Ok;
            if (MultiTCPFileDelete(lpLinkHandle, FileName, ref nIsSuccess, ref nErrCode) != 0)
            {
                return false;
            }
            if (nIsSuccess != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Installs on the default link and casts the native result straight to TModifyError.
        /// </summary>
        public static TModifyError Install(TModifyMethods Method)
        {
            int iErrCode = (int)TModifyError.Fail;

            iErrCode = MultiTCPInstall(IntPtr.Zero, (uint)Method);

            return ((TModifyError)iErrCode);
        }

        /// <summary>
        /// API名稱:MultiTCPInstall
        /// 用途: Install 模塊
        /// </summary>
        /// <param name="lpLinkHandle">Connect的Handle, NULL即是Default</param>
        /// <param name="Method">安裝單元</param>
        [DllImport("OCAPI.dll", EntryPoint = "#1430", CharSet = CharSet.Unicode)]
        extern static int MultiTCPInstall(IntPtr lpLinkHandle, uint uMethod);

        /// <summary>
        /// Shares its name with the extern above; the compiler picks this one for a TModifyMethods
        /// argument and the extern for a uint argument.
        /// </summary>
        public static TModifyError MultiTCPInstall(IntPtr lpLinkHandle, TModifyMethods Method)
        {
            int iErrCode = (int)TModifyError.Fail;

            iErrCode = MultiTCPInstall(lpLinkHandle, (uint)Method);

            return ((TModifyError)iErrCode);
        }

        /// <summary>
        /// API名稱:MultiTCPFileDelete
        /// 用途: TCP Client刪除GNC Server的檔案
        /// </summary>
        /// <param name="lpLinkHandle">Connect的Handle, NULL即是Default</param>
        /// <param name="FileName">欲刪除的檔案完整路徑</param>
        /// <param name="IsSuccess">回傳布林值是否刪除成功</param>
        /// <param name="ErrorCode">錯誤理由代碼</param>
        [DllImport("OCAPI.dll", EntryPoint = "#1442", CharSet = CharSet.Unicode)]
        extern static int MultiTCPFileDelete(IntPtr lpLinkHandle, string FileName, ref int IsSuccess, ref TErrorCode ErrorCode);

        [DllImport("OCAPI.dll", EntryPoint = "#1443", CharSet = CharSet.Unicode)]
        extern static int MultiTCPFileNew(IntPtr lpLinkHandle, string szFileName, ref int IsSuccess, ref TErrorCode ErrorCode);

        [DllImport("OCAPI.dll", EntryPoint = "#1444", CharSet = CharSet.Unicode)]
        extern static int MultiTCPFileCopy(IntPtr lpLinkHandle, string szSrcFileName, string szDstFileName, ref int IsSuccess, ref TErrorCode ErrorCode);

        [DllImport("OCAPI.dll", EntryPoint = "#1445", CharSet = CharSet.Unicode)]
        extern static int MultiTCPFileMove(IntPtr lpLinkHandle, string szSrcFileName, string szDstFileName, ref int IsSuccess, ref TErrorCode ErrorCode);

        /// <summary>
        /// Provides the download entry point for the base class's MultiTCPFileTransfer hook,
        /// passing the base's link handle and stop and progress callbacks.
        /// </summary>
        public class FileDownload : FileTransfer
        {
            [DllImport("OCAPI.dll", EntryPoint = "#1434", CharSet = CharSet.Unicode)]
            extern static int MultiTCPFileDownload(IntPtr lpLinkHandle, string szLocalFileName, string szRemoteFileName, OCAPITCPFileTransferStoppedEventHandler lpStopped, OCAPITCPFileTransferUpdateProgress lpUpdate);

            public FileDownload() : base() { }
            public FileDownload(IntPtr lpLinkHandle)
                : base(lpLinkHandle)
            {

            }

            protected override int MultiTCPFileTransfer(string szLocalFileName, string szRemoteFileName)
            {
                return MultiTCPFileDownload(m_lpLinkHandle, szLocalFileName, szRemoteFileName, m_StoppedHandle, m_UpdateHandle);
            }
        }

        /// <summary>
        /// Provides the send entry point for the same hook, with the same link handle and callbacks
        /// as FileDownload.
        /// </summary>
        public class FileSend : FileTransfer
        {
            [DllImport("OCAPI.dll", EntryPoint = "#1421", CharSet = CharSet.Unicode)]
            extern static int MultiTCPFileSend(IntPtr lpLinkHandle, string szLocalFileName, string szRemoteFileName, OCAPITCPFileTransferStoppedEventHandler lpStopped, OCAPITCPFileTransferUpdateProgress lpUpdate);

            public FileSend()
                : base()
            {

            }
            public FileSend(IntPtr lpLinkHandle)
                : base(lpLinkHandle)
            {

            }

            protected override int MultiTCPFileTransfer(string szLocalFileName, string szRemoteFileName)
            {
                return MultiTCPFileSend(m_lpLinkHandle, szLocalFileName, szRemoteFileName, m_StoppedHandle, m_UpdateHandle);
            }
        }

        /// <summary>
        /// Forwarders to OcApi so callers can reach these functions through this class.
        /// </summary>
        public static TInitialErrorCode InitOcFormLibrary()
        {
            return OcApi.InitOcFormLibrary();
        }

        public static TInitialErrorCode QueryRemoteCNCatLan(StringBuilder strSerialNo, int iLen)
        {
            return OcApi.QueryRemoteCNCatLan(strSerialNo, iLen);
        }

        public static void OCAPIInit(bool bStartNc)
        {
            OcApi.OCAPIInit(bStartNc);
        }

        /// <summary>
        /// True when OCAPITCPInit returns 0; any other return value gives false.
        /// </summary>
        public static bool Connect(string Address, int TimeOut)
        {
            if (OCAPITCPInit(Address, TimeOut) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as Connect but through OCAPITCPInitEx, which also takes the key string.
        /// </summary>
        public static bool InternalConnect(string szAddress, int nTimeOut, string szInternalKey)
        {
            if (OCAPITCPInitEx(szAddress, nTimeOut, szInternalKey) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disconnect goes through OcApi.OCAPIUninit, while DisconnectEx calls the TCP uninit in
        /// OCAPI.dll directly.
        /// </summary>
        public static void Disconnect()
        {
            OcApi.OCAPIUninit();
        }

        public static void DisconnectEx()
        {
            OCAPITCPUnInit();

        }

        /// <summary>
        /// Any native result other than 1, including other nonzero values, reports not connected.
        /// </summary>
        public static bool isConnected()
        {
            if (OCAPITCPIsConnect() != 1)
            {
                return false;
            }
            return true;
        }
    }
}
