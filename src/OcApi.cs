/*
 * Declares the managed side of the native OCAPI.dll interface and starts that library once, before
 * any call goes through this class. The static constructor builds one OCAPIPowerLine. That object
 * may first sleep for a delay read from an XML settings file, then calls OCAPIInitEx and keeps the
 * mapped result, which InitOcFormLibrary later reports. Its finalizer calls OCAPIUninit only after
 * a successful start. Most of the class is P/Invoke overloads: every KrnlAPI overload binds
 * ordinal #91 and every MultiTCPKrnlAPI overload binds #92, which adds a link handle, and the
 * overloads differ only in how their buffers are marshalled. CncSaveStringExt and CncLoadStringExt
 * store a string as UTF-8 packed four bytes per 32-bit slot, and read it back up to the first zero
 * byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Resources;
using System.Xml;
using System.Text.RegularExpressions;
using System.Threading;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// Every member here is static. The first access to any of them, including any extern
    /// declaration below, runs the static constructor. So the settings delay and OCAPIInitEx happen
    /// on whichever thread makes that first call, and that thread waits for both to finish before
    /// its own call proceeds.
    /// </summary>
    class OcApi
    {
        /// <summary>
        /// Ties the library's start and stop to one object. The constructor does the start and
        /// records its outcome, and the finalizer does the matching stop. The stop depends on the
        /// recorded outcome, so byOCAPIInit is the one piece of state both ends share.
        /// </summary>
        private class OCAPIPowerLine
        {
            /// <summary>
            /// Starts at FAIL, and every branch of the constructor then overwrites it. It is
            /// protected internal so the enclosing OcApi can read it in InitOcFormLibrary. The
            /// finalizer reads it too, so anything else that assigns it also changes whether
            /// OCAPIUninit runs later.
            /// </summary>
            protected internal OcApiTCP.TInitialErrorCode byOCAPIInit = OcApiTCP.TInitialErrorCode.FAIL;

            /// <summary>
            /// Runs inside OcApi's static constructor, so nothing else in OcApi can run until this
            /// returns. The delay has to come before OCAPIInitEx, because holding back that call is
            /// the only effect the delay has. If the two are swapped, the library starts before the
            /// wait.
            /// </summary>
            public OCAPIPowerLine()
            {
                // DipoleDelay returns without waiting unless a settings file exists and both its
                // mode and its delay entries pass the checks made there.
                this.DipoleDelay(); // 如果有延遲需求, 在這裡要做等待時間
                // OcApiTCP.RetriedTime goes in as the uint retry argument, and CncSetting.StartUp
                // as the bool, which default marshalling sends as a 4-byte BOOL. Both are read at
                // this moment, during type initialization. Whatever they hold when OcApi is first
                // touched is what the library is started with.
                Int32 nRet = OcApi.OCAPIInitEx(OcApiTCP.RetriedTime, CncSetting.StartUp);
                // Maps the native return code to TInitialErrorCode. 0 gives OK, -2 to -6 give
                // FINDANOTHERCNC, FINDMULTICNC, USERCANCEL, TIMEOUT and DELAYTIMEFAIL in that
                // order, and every other value gives FAIL, including -1 and any positive number.
                // QueryRemoteCNCatLan repeats this table, so the two must change together.
                if (nRet == 0)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.OK;
                }
                else if (nRet == -2)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.FINDANOTHERCNC;
                }
                else if (nRet == -3)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.FINDMULTICNC;
                }
                else if (nRet == -4)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.USERCANCEL;
                }
                else if (nRet == -5)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.TIMEOUT;
                }
                else if (nRet == -6)
                {
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.DELAYTIMEFAIL;
                }
                else
                {
                    // Only this catch-all branch calls OcApiTCP.OnKernelInitFalse. The five named
                    // codes above set their value and return without it. Code that must react to
                    // those outcomes has to read InitOcFormLibrary rather than rely on that
                    // callback.
                    byOCAPIInit = OcApiTCP.TInitialErrorCode.FAIL;
                    OcApiTCP.OnKernelInitFalse();
                }
            }

            /// <summary>
            /// Blocks the calling thread for a delay configured in DipoleSettings.xml, and does
            /// nothing when any part of that setting is absent or rejected. Each check returns
            /// quietly. Only the XML load and the integer conversion can throw, and anything they
            /// throw leaves the static constructor.
            /// </summary>
            private void DipoleDelay()
            {
                // The first path is preferred, and the second is tried only when the first file is
                // not there. With neither present, no delay happens. File.Exists returns false
                // instead of throwing when it cannot check a path, so an unreadable location
                // counts as absent.
                string szXmlPath = "\\DiskC\\OCRes\\Common\\DipoleSettings.xml";
                if (!File.Exists(szXmlPath))
                {
                    szXmlPath = "\\DiskC\\StdMMIRes\\_Arm\\_Robot\\Common\\DipoleSettings.xml";
                    if (!File.Exists(szXmlPath))
                        return;
                }

                XmlDocument xmlDoc = new XmlDocument();
                // Load is not guarded. A file that exists but holds malformed XML throws here,
                // inside the static constructor of OcApi. The checked file is read through a stream,
                // since Load(string) takes the path as a URI and may read another file.
                using (FileStream xmlStream = new FileStream(szXmlPath, FileMode.Open, FileAccess.Read))
                    xmlDoc.Load(xmlStream);

                // Each SelectSingleNode here takes the first match of a path relative to the
                // document, so the root element must be named DipoleInfo. A file with any other
                // root yields null here, and the method returns without waiting.
                XmlNode xmlMode = xmlDoc.SelectSingleNode("DipoleInfo/TransferMode");
                if (xmlMode == null)
                    return;

                // InnerText joins the text of all descendants of the node, so a TransferMode
                // element that holds child elements is read as their text run together.
                string szModeString = xmlMode.InnerText;
                // The comparison is exact and nothing is trimmed. A mode written as " 1" or with a
                // line break after the digit falls to default and skips the delay. Modes 1 and 2
                // both continue to the same DelayTime lookup; the switch tells them apart no
                // further.
                switch (szModeString)
                {
                    case "1":
                    case "2":
                        break;
                    default:
                        return;
                }

                // The delay is read only after the mode is accepted. A file with a valid DelayTime
                // but no TransferMode, or some other mode, gives no wait.
                XmlNode xmlDelay = xmlDoc.SelectSingleNode("DipoleInfo/DelayTime");
                if (xmlDelay == null)
                    return;

                string szDelayTime = xmlDelay.InnerText;
                // Accepts only ASCII digits, so a sign, a decimal point or leading spaces reject
                // the value and skip the delay. In .NET, $ also matches just before one final
                // newline. So "250" followed by a line break passes here, and Convert.ToInt32 then
                // ignores that trailing whitespace and yields 250.
                Regex rx = new Regex(@"^[0-9]+$");
                if (!rx.IsMatch(szDelayTime))
                    return;

                // Leading zeros are fine: "0500" gives 500. A digit string above 2147483647 passes
                // the pattern but makes Convert.ToInt32 throw OverflowException. Like a load
                // error, that exception escapes the static constructor.
                int iDelayTime = Convert.ToInt32(szDelayTime);
                // Thread.Sleep counts in milliseconds, and a value of 0 only gives up the rest of
                // the current time slice. With DelayTime 1500, the first thread to touch OcApi
                // stalls for 1.5 seconds before OCAPIInitEx is called, and other threads that
                // touch OcApi meanwhile wait for type initialization to finish.
                Thread.Sleep(iDelayTime);
            }

            /// <summary>
            /// A finalizer runs only after the object becomes unreachable. While m_OCAPIPowerLine
            /// holds the reference, that cannot happen. The OK check means a start that returned
            /// any non-zero code is never followed by OCAPIUninit from here.
            /// </summary>
            ~OCAPIPowerLine()
            {
                if (byOCAPIInit == OcApiTCP.TInitialErrorCode.OK)
                {
                    OCAPIUninit();
                }
            }
        }

        /// <summary>
        /// Assigned once, by the static constructor, and never reassigned in this class. Holding
        /// the reference here is what keeps the finalizer, and with it OCAPIUninit, from running
        /// while the type is in use.
        /// </summary>
        static OCAPIPowerLine m_OCAPIPowerLine;

        /// <summary>
        /// C# runs this once, before the first access to any static member of OcApi. If the
        /// OCAPIPowerLine constructor throws, the runtime wraps the exception in
        /// TypeInitializationException. Every later use of OcApi in the same AppDomain then throws
        /// that again, extern calls included, so there is no second attempt at starting.
        /// </summary>
        static OcApi()
        {
            m_OCAPIPowerLine = new OCAPIPowerLine();
        }

        /// <summary>
        /// Declared beside OCAPIInitEx, but the start-up path here uses the Ex form. A direct call
        /// to this one returns the raw int with no retry argument and no mapping, and leaves
        /// byOCAPIInit as it was. The bool marshals as a 4-byte BOOL.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#217")]
        public static extern int OCAPIInit(bool bStartNc);

        /// <summary>
        /// The finalizer calls this only when byOCAPIInit is OK. A direct call does not change that
        /// field, so the finalizer would still make its own call later when it runs.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#218")]
        public static extern void OCAPIUninit();

        /// <summary>
        /// Reports the outcome fixed when the static constructor ran. It starts nothing itself, and
        /// repeated calls return the same value. The null test returns FAIL rather than throwing.
        /// If the constructor threw, execution never reaches the test, because the type
        /// initializer's exception is raised first.
        /// </summary>
        public static OcApiTCP.TInitialErrorCode InitOcFormLibrary()
        {
            if (m_OCAPIPowerLine == null)
                return OcApiTCP.TInitialErrorCode.FAIL;
            else
                return m_OCAPIPowerLine.byOCAPIInit;
        }

        /// <summary>
        /// Uses the same code-to-enum table as the OCAPIPowerLine constructor. Unlike that
        /// constructor, it does not call OcApiTCP.OnKernelInitFalse on FAIL. Because it is a static
        /// member, calling it first runs the static constructor, with its possible delay and
        /// library start, if OcApi has not been touched yet.
        /// </summary>
        public static OcApiTCP.TInitialErrorCode QueryRemoteCNCatLan(StringBuilder strSerialNo, int iLen)
        {
            // CharSet.Unicode on the import makes strSerialNo travel as a wide-character buffer,
            // filled in place. The marshaller sizes that buffer from strSerialNo.Capacity, while
            // the native side is told iLen, so the two should agree.
            Int32 nRet = OCAPIQueryCNCatLan(strSerialNo, iLen);
            if (nRet == 0)
                return OcApiTCP.TInitialErrorCode.OK;
            else if (nRet == -2)
                return OcApiTCP.TInitialErrorCode.FINDANOTHERCNC;
            else if (nRet == -3)
                return OcApiTCP.TInitialErrorCode.FINDMULTICNC;
            else if (nRet == -4)
                return OcApiTCP.TInitialErrorCode.USERCANCEL;
            else if (nRet == -5)
                return OcApiTCP.TInitialErrorCode.TIMEOUT;
            else if (nRet == -6)
                return OcApiTCP.TInitialErrorCode.DELAYTIMEFAIL;
            else
                return OcApiTCP.TInitialErrorCode.FAIL;
        }

        /// <summary>
        /// Takes raw byte pointers, so callers need an unsafe context and must pin managed arrays,
        /// for example with fixed, for the whole call. The two sizes travel beside the pointers,
        /// and nothing on the managed side checks them against the real buffers.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#90")]
        public static extern unsafe int BridgeAPI(Int32 dwCode, Byte* pBufferIn, Int32 dwSizeIn, Byte* pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Every KrnlAPI overload binds the same export, ordinal #91. The overloads exist only so
        /// each request and reply struct can be passed by ref and marshalled. The compiler picks an
        /// overload from the struct types, and dwCode passes through untouched, so nothing in C#
        /// ties a code to its matching struct pair.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcExecuteBlocksParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcExecuteBlocksParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A ref struct argument is marshalled both ways. Any native write to the input buffer
        /// therefore shows up in the caller's struct after the call, not only in the output struct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_ParseMacroParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ParseMacroParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Overloads with an IntPtr input take unmanaged memory the caller allocates, fills and
        /// frees, or IntPtr.Zero when there is no input. The pointer must stay valid until the call
        /// returns, and the marshaller does not copy or release it.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutRelativePositionParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// NULL is only a parameter label. A ref argument always marshals as the address of the
        /// caller's int, never as a null pointer, and dwSizeIn is passed exactly as the caller
        /// gives it. These no-input overloads differ from one another only in their output struct
        /// type.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcResetParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// This import pair and the export pair after it marshal fixed-layout structs in both
        /// directions. Any strings or arrays inside them take their sizes from the struct
        /// declarations, so the byte count passed as dwSizeIn and dwSizeOut has to match those
        /// declared layouts.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_ParamImportParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ParamImportParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_ParamExportParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ParamExportParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_RegistryImportParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_RegistryImportParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_RegistryExportParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_RegistryExportParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcClearHintParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcClearHistoryParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcSetCryptologyKeyParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcSetCryptologyKeyParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The input here is a raw pointer. A caller lays the request out in unmanaged memory
        /// itself, and dwSizeIn is the only length the native side receives for it.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutPrecisionParameter pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Here the raw pointer is on the output side. The caller allocates dwSizeOut bytes, passes
        /// the pointer, and after the call reads the result back with Marshal methods. The output
        /// layout is wholly the caller's concern.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcGetPrecisionParameter pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The same struct pair is declared again on MultiTCPKrnlAPI further down. This form goes
        /// through #91 with no link handle, and the other through #92 with one.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_UT_GetUTChannelState pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_GetUTChannelState pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_UT_putUserIDParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_putUserIDParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_UT_putPassKeyParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_putPassKeyParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_UT_putInnerKeyParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_putInnerKeyParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_UT_getFactoryIDParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_getFactoryIDParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_UT_putFactoryIDParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_putFactoryIDParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_UT_AcceptRemoteUnlock pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The no-input queries in this run are told apart only by their output struct type. Two
        /// overloads with the same output type here would have identical parameter lists and would
        /// not compile.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_HW_GetCPUTemperatureParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_HW_GetSystemTemperatureParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_HW_OnPanelBacklightParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_HW_OffPanelBacklightParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWOP_getStatusParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWOP_getTimeRemainParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A typed input and a typed output: both structs are marshalled by ref, so the caller
        /// fills the input fields and reads the output fields after the call returns.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWOP_getPassSeedParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getPassSeedParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWOP_putPassKeyParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_putPassKeyParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWOP_isFunctionEnabledParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_isFunctionEnabledParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcSetMachinePositionParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcSetMachinePositionParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcRestorePrecisionParamDefault pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// IntPtr input with a typed reply. The request is hand-marshalled by the caller, while the
        /// reply struct is marshalled automatically.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcSetCheckRegister pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcCheckRegisterMaxCount pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcGetOSInfo pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetOSInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcGetAxisLoad pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetAxisLoad pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The fully untyped overload. Calls that pass IntPtr for both buffers bind here, and any
        /// dwCode can be sent through it with hand-marshalled memory on both sides, sized by the
        /// two size arguments.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetSupportFuncNum pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcGetExecuteBlockLineNoParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetExecuteBlockLineNoParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_GetSpindleOverride pBufferIn, Int32 dwSizeIn, ref Out_OCK_GetSpindleOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_GetFeedrateOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_GetRapidTravelOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetEnvKeyName pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The put overloads in this run each take their own In struct. The compiler therefore
        /// chooses the overload, and with it the marshalled layout, from the struct type rather
        /// than from dwCode.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcPutPartCountNumber pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutPartCountNumber pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcPutRequiredPartCountNumber pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutRequiredPartCountNumber pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcPutTotalPartCountNumber pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutTotalPartCountNumber pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetPartCountNumber pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetRequiredPartCountNumber pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetTotalPartCountNumber pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The read and write overloads each have their own struct pair, so a reply's layout is
        /// fixed by the Out type named in the declaration, whichever dwCode is sent.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_ServoReadDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ServoReadDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_ServoWriteDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ServoWriteDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SSV_GetDeviceInfoParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SSV_GetDeviceInfoParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A raw input pointer with a typed reply. When no input is needed, IntPtr.Zero with a
        /// dwSizeIn of 0 fits this shape.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialServoIsConnect pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_GetProtocolType pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Its input parameter is named lpBufferIn rather than pBufferIn; the name has no effect on
        /// marshalling, and the call shape matches the other IntPtr-input overloads.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr lpBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisParamGetTypeOfChArray pBufferOut, Int32 dwSizeOut);

        #region MultiTCP的Handle切換個別的KrnlAPI
        /// <summary>
        /// MultiTCPKrnlAPI overloads bind ordinal #92 and take a link handle ahead of dwCode.
        /// Otherwise they follow the same buffer and size pattern as KrnlAPI. Nothing in this class
        /// creates or checks that handle; it passes through as a pointer-sized value.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamGetCapacity pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamGetCapacity pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamGetValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamGetValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamPutValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamPutValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamGetStatus pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamGetStatus pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamReloadValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamReloadValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamIsReady pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamIsReady pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamReset pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamReset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamGetResetStatus pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamGetResetStatus pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamSupportParamReset pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamSupportParamReset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamGetActiveEncoder pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamGetActiveEncoder pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A dump into raw output memory: the caller allocates dwSizeOut bytes and decodes them
        /// afterwards. The In struct is still typed, so only the reply side is hand-marshalled.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParam_MemorySave pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParam_MemorySave pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParam_SaveResult pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParam_SaveResult pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// These two overloads take raw input and typed replies. Their reply struct types are
        /// different, which is all that keeps the two signatures distinct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamRestoreStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamRestoreEnd pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialParamIsNeedSave pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialParamIsNeedSave pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Register and unregister each get their own struct pair, so they can share #92 and the
        /// same handle while marshalling different layouts.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialStateVarServiceReg pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialStateVarServiceReg pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialStateVarServiceUnReg pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialStateVarServiceUnReg pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialStateVarGetCapacity pBufferIn, Int32 dwSizeIn, ref Out_OCK_SerialStateVarGetCapacity pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialStateVarDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SerialStateVarGetValue pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);
        #endregion

        /// <summary>
        /// The following groups go back to #91 with no link handle, in the same ref In, ref Out
        /// shape.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningIsSupport pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningIsSupport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuning1stLimit pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuning1stLimit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuning2ndLimit pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuning2ndLimit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningLimitCheck pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningLimitCheck pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningGetDefault pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningGetDefault pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningSetData pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningSetData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningStartCheck pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningStartCheck pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningStart pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningStop pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningStop pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningGetStatus pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningGetStatus pBufferOut, Int32 dwSizeOut);





        /// <summary>
        /// Same typed in-and-out pattern. Each step has its own struct pair, so a step's reply
        /// layout cannot be read through another step's overload by mistake.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningIsSupport pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningIsSupport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningGetDefault pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningGetDefault pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningSetData pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningSetData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningStart pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningStop pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningStop pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningGetStatus pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningGetStatus pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdAdvTuningGetDefault pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdAdvTuningGetDefault pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdAdvTuningSetData pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdAdvTuningSetData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdAdvTuningGainCalculation pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdAdvTuningGainCalculation pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdAdvTuningSwitchOn pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdAdvTuningSwitchOn pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdAdvTuningTurnOn pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdAdvTuningTurnOn pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdAdvTuningTurnoff pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdAdvTuningTurnOff pBufferOut, Int32 dwSizeOut);


        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_AxisTuningSetWatchMode pBufferIn, Int32 dwSizeIn, ref Out_OCK_AxisTuningSetWatchMode pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SpdTuningStartCheck pBufferIn, Int32 dwSizeIn, ref Out_OCK_SpdTuningStartCheck pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input with a typed reply. Callers with nothing to send can pass IntPtr.Zero and 0.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_DQ_InitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DQ_IsBusyParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DQ_GetProgressPercentageParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DQ_GetTimeBaseParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DQ_StartParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DQ_AbortParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// These two overloads write into raw output memory, chosen by their In struct type. The
        /// caller decides how many bytes to allocate and how to interpret them, and the call has no
        /// element count beyond dwSizeOut.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_DQ_GetDataParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_DQ_GetDataDoubleParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The XMLDB overloads below pass their arguments inside fixed-layout structs. Any string
        /// in them is limited to the size fixed by the struct's marshalling declaration.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_SetDatabaseLocationParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_SetDatabaseLocationParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_AddDatabaseLocationParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_AddDatabaseLocationParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_DeleteDataBaseLocationParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_DeleteDataBaseLocationParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_SetSchemaLocationParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_SetSchemaLocationParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_AddSchemaLocationParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_AddSchemaLocationParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_SaveCycleDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_SaveCycleDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_LoadCycleDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_LoadCycleDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_NewCycleDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_NewCycleDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_DeleteTableParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_DeleteTableParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Output goes into caller-owned raw memory, so the result can be longer than any single
        /// struct. dwSizeOut is the capacity the native side is given.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_GetTableListParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_GetXLDeviceParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_GetXLDeviceParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_PutXLDeviceParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_PutXLDeviceParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_GetCycleDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_GetCycleDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_PutCycleDataParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_PutCycleDataParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_XMLDB_GetDataBaseLocationParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_XMLDB_GetDataBaseLocationParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// No-input queries use the ref Int32 form; the input overload below carries its data in a
        /// struct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DNC_GetBufferSizeParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_DNC_PutBlocksParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_DNC_PutBlocksParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DNC_IsStreamEmptyParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DNC_ResetParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DNC_IsStreamReadyParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_DNC_MaxCmdSizeInCharParams pBufferOut, Int32 dwSizeOut);


        #region MultiTCP的Listener控制
        //******************* Listener 控制 *******************
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Listener_UserID pBufferIn, Int32 dwSizeIn, ref Out_OCK_Result pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Out_OCK_Result is shared by two listener overloads here. That is allowed because their
        /// In types differ, and it means a caller reads the same reply layout from both.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Listener_Init pBufferIn, Int32 dwSizeIn, ref Out_OCK_OscInit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Listener_Register pBufferIn, Int32 dwSizeIn, ref Out_OCK_Result pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A dump through a link handle into raw output memory. The caller owns the buffer and must
        /// keep it valid until the call returns.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_DumpRecordsParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);
        #endregion

        /// <summary>
        /// The SPLCA group mirrors the earlier parameter and tuning groups on #91: capacity, dump,
        /// put, get, import and export, each with its own struct pair.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_ParamGetCapacity pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_ParamGetCapacity pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_ParamDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_ParamPutValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_ParamPutValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_ParamGetValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_ParamGetValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_ParamImport pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_ParamImport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_ParamExport pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_ParamExport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_GetMonitorData pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_GetMonitorData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SPLCA_GetNumOfMaxAxis pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input pointer, named lpBufferIn, with a typed reply. The marshalling shape matches
        /// the other IntPtr-input overloads.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr lpBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_GetTypeOfChArray pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningIsSupport pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningIsSupport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningSet1stLimit pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningSet1stLimit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningSet2ndLimit pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningSet2ndLimit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningLimitCheck pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningLimitCheck pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningGetDefault pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningGetDefault pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningSetData pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningSetData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningStartCheck pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningStartCheck pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningStart pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningStop pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningStop pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningGetStatus pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningGetStatus pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SPLCA_TuningSetWatchMode pBufferIn, Int32 dwSizeIn, ref Out_OCK_SPLCA_TuningSetWatchMode pBufferOut, Int32 dwSizeOut);


        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SRI_ReadComPortConfigParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SRI_ReadComPortConfigParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SRI_WriteComPortConfigParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SRI_WriteComPortConfigParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw output memory sized by the caller. dwSizeOut is the only length the native side gets
        /// for it.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SRI_ReadStationInfoParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input memory laid out by the caller, with a typed reply struct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_SRI_WriteStationInfoParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SRI_SaveStationInfoParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SRI_ReadStationStateParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_SRI_UpdateFirmwareParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SRI_UpdateFirmwareProgressParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SRI_ReadCommDbStateParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SRI_ReadCommDbStateParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SRI_ReadStationDbStateParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SRI_ReadStationDbStateParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SRI_QueryModuleInfoParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The Rot group repeats the SPLCA pattern on #91 with its own struct types, so overload
        /// resolution keeps the two groups apart.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_Rot_ParamGetCapacity pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_ParamDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_ParamPutValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_ParamPutValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_ParamGetValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_ParamGetValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_ParamImport pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_ParamImport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_ParamExport pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_ParamExport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_GetMonitorData pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_GetMonitorData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_Rot_GetNumOfMaxAxis pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr lpBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_GetTypeOfChArray pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningIsSupport pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningIsSupport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningGetDefault pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningGetDefault pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningSetData pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningSetData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningStart pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningStop pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningStop pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningGetStatus pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningGetStatus pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Rot_TuningSetWatchMode pBufferIn, Int32 dwSizeIn, ref Out_OCK_Rot_TuningSetWatchMode pBufferOut, Int32 dwSizeOut);


        /// <summary>
        /// Set, get, save and read each have their own In and Out struct, all going through #91.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Adjust_SetSpdPosingHomeOffset pBufferIn, Int32 dwSizeIn, ref Out_OCK_Adjust_SetSpdPosingHomeOffset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Adjust_GetSpdPosingHomeOffset pBufferIn, Int32 dwSizeIn, ref Out_OCK_Adjust_GetSpdPosingHomeOffset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Adjust_SaveSpdPosingHomeOffset pBufferIn, Int32 dwSizeIn, ref Out_OCK_Adjust_SaveSpdPosingHomeOffset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Adjust_GetSpdEncFeedbackPos pBufferIn, Int32 dwSizeIn, ref Out_OCK_Adjust_GetSpdEncFeedbackPos pBufferOut, Int32 dwSizeOut);


        /// <summary>
        /// One overload takes input, and the other is a no-input query in the ref Int32 form.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_Grinder_DoTuneAngle pBufferIn, Int32 dwSizeIn, ref Out_OCK_Grinder_DoTuneAngle pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_Grinder_GetGrinderResult pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetHomePosition pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetHomePosition pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ExecuteBlock pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ExecuteBlock pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_IsBufferFull pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_IsBufferFull pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_DoInverseTransform pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_DoInverseTransform pBufferOut, Int32 dwSizeOut);


        /// <summary>
        /// The GAxis and plain LASER parameter groups follow the same capacity, dump, get, put,
        /// import and export shape as the other parameter groups.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GAxisParamPutValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GAxisParamPutValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GAxisParamGetValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GAxisParamGetValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GAxisParamGetCapacity pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GAxisParamGetCapacity pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GAxisParamDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GAxisParamImport pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GAxisParamImport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GAxisParamExport pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GAxisParamExport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ParamPutValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ParamPutValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ParamGetValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ParamGetValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ParamGetCapacity pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ParamGetCapacity pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ParamDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ParamImport pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ParamImport pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ParamExport pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ParamExport pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// This overload takes no input: the caller passes IntPtr.Zero with size 0.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ReloadDistortionTable pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A typed request and reply. The paired get below is a no-input query with its own Out
        /// struct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ChangeServoOnState pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ChangeServoOnState pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetServoOnState pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GalvoHomeSetting pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GalvoParamGetValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GalvoParamGetValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GalvoParamPutValue pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GalvoParamPutValue pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_StepResponseAnalyze pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_StepResponseAnalyze pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetCreateTableMode pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetCreateTableMode pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetTableMode pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetFocalLength pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetFocalLength pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetFocalLength pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetDesiredCentralLength pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetDesiredCentralLength pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetDesiredLength pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetGridCount pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetGridCount pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetGridCount pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBuffIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetActualCentralLength pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetActualCentralCount pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A no-input query whose reply lands in raw memory rather than a struct. It is the only
        /// KrnlAPI overload with this exact shape, so calls passing a ref int and an IntPtr output
        /// bind here.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetBarrelFactor pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetBarrelFactor pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetBarrelFactor pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetRotationInfo pBuffIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetRotationInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetRotationInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetGeomAdjustParam pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetGeomAdjustParam pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GetGeomAdjustParam pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GetGeomAdjustParam pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_AdjustSpecifiedPoint pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_AdjustSpecifiedPoint pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetZAxisInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetZAxisCount pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Set-style overloads in this run take raw input, and their count queries reply with typed
        /// structs. The layout of the raw input is defined only by the caller.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetScaleAndOffset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetScaleAndOffsetCount pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_PutDCTParam pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LASER_GetDCTParamCount pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SaveDCTData pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SaveDCTData pBufferOut, Int32 dwSizeOut);


        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_ClearDCTData pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_ClearDCTData pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Both overloads take raw input with typed replies. They differ only by their Out struct,
        /// so the type of the reply variable picks which one is called.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_queryLaserFreeBufferSize pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_putPrintData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_SetDCTUserStrokeLimit pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_SetDCTUserStrokeLimit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_LASER_GetDCTUserStrokeLimit pBufferIn, Int32 dwSizeIn, ref Out_OCK_LASER_GetDCTUserStrokeLimit pBufferOut, Int32 dwSizeOut);




        /// <summary>
        /// The same struct pairs appear again on MultiTCPKrnlAPI further down. This form goes
        /// through #91 with no link handle.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWOP_getModelParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getModelParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWOP_getMachineParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getMachineParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Getting and setting the control parameter use separate struct pairs, so the two
        /// directions can have different layouts.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_FrictionAdjust_GetCtrlParam pBufferIn, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_GetCtrlParam pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_FrictionAdjust_SetCtrlParam pBufferIn, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_SetCtrlParam pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_FrictionAdjust_SetArcCuttingInfo pBufferIn, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_SetArcCuttingInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_CheckDataStatus pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// These two read into raw output memory chosen by their In struct. The index query below
        /// is a no-input call with a typed reply.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_FrictionAdjust_GetDisplayData pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_FrictionAdjust_GetRawData pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_GetRawDataIndex pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_Clear pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_FrictionAdjust_SetFricCompMethod pBufferIn, Int32 dwSizeIn, ref Out_OCK_FrictionAdjust_SetFricCompMethod pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_NcIsCoordSystemFrameWritable pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcIsCoordSystemFrameWritable pBufferOut, Int32 dwSizeOut);

        #region MultiTCP HW
        /// <summary>
        /// The link-handle form of a hardware query. Only the handle and ordinal #92 differ from
        /// the plain KrnlAPI shape.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_HW_GetPlatformNameParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_HW_GetPlatformNameParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP UT
        /// <summary>
        /// No-input link-handle queries in the ref Int32 form, told apart by their reply types.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_UT_getStatusParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_UT_getTimeStartParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_UT_getTimeSetParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_UT_getTimeRemainParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_UT_getPassSeedParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_getPassSeedParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP SWOP
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SWOP_getModelParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getModelParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWOP_getEnabledAxesParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SWOP_getMachineParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getMachineParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Output goes into raw memory under a typed request. The caller sizes and decodes the
        /// buffer.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetVersionInfo pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SWOP_getSerialNoParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getSerialNoParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC
        /// <summary>
        /// The capacity query replies in a struct, while the dump after it writes into raw memory.
        /// Only the caller connects the two results.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcStateGetCapacityParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcStateDumpParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetExeSubProgramNameParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetExeSubProgramNameParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcStateGetValueParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcStateGetValueParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP Param
        /// <summary>
        /// Same split for parameters: a typed capacity reply and a raw-memory dump, plus typed get
        /// and put for single values.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_ParamGetCapacityParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_ParamDumpParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_ParamPutValueParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ParamPutValueParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_ParamGetValueParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_ParamGetValueParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcDebugDumpParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcDebugGetCapacityParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP  LGC
        /// <summary>
        /// The LGC dumps write raw output, while the single-bit and single-register get and put
        /// calls use typed struct pairs.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcDumpBitsParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input for a bit write. The caller lays out whatever bit data goes in and gives its
        /// length as dwSizeIn.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcPutBitsParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcDumpRRegisterParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcDumpTimerParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcDumpCounterParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetIBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetIBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcPutIBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcPutIBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetOBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetOBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetCBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetCBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcPutCBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcPutCBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetSBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetSBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcPutSBitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcPutSBitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetABitParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetABitParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetRRegisterParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetRRegisterParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcPutRRegisterParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcPutRRegisterParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetTimerParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetTimerParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_LgcGetCounterParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_LgcGetCounterParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_LgcGetCapacityParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC Global
        /// <summary>
        /// Typed request and reply through a link handle, in the same pattern as the earlier #92
        /// overloads.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcPutBreakPoint pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutBreakPoint pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGlobalDumpParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGlobalGetValueParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input for a put, with a typed reply. The get above writes raw output, so both
        /// directions of this data are hand-marshalled.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGlobalPutValueParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGlobalGetCapacityParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC Coord Var
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcCoordVarDumpParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcCoordVarGetValueParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcCoordVarPutValueParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC Coord State
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcCoordStateGetValueParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP Registry
        /// <summary>
        /// Put and get registry values use typed struct pairs. The version query is a no-input
        /// call.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_RegistryPutValueParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_RegistryPutValueParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_RegistryGetValueParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_RegistryGetValueParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_RegistryGetVersionParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC MDI
        /// <summary>
        /// Dumps write raw output under typed requests, and the size query replies in a struct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcDumpPendingAlarmParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcDumpAlarmHistoryParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetPendingAlarmSizeParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcDumpAlarmHistoryDuration pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutWorkpieceZeroParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutExternWorkpieceZeroParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetWorkpieceZeroParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// A no-input dump into raw output memory. It is the only MultiTCPKrnlAPI overload with
        /// this exact shape.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetWorkpieceTableSizeParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetToolCompensationParams pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutToolCompensationParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_GetDesKey pBufferIn, Int32 dwSizeIn, ref Out_OCK_GetDesKey pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetModeGroupCoordNum pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetModeGroupCoordNum pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetDirs pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetDirs pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetDirFiles pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetDirFiles pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetDirFilesInfo pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Here the ref Int32 is named pBufferIn rather than NULL. It marshals the same way, as the
        /// address of the caller's int.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetFreeSpace pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_GetDiskFreeSpace pBufferIn, Int32 dwSizeIn, ref Out_OCK_GetDiskFreeSpace pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcPutMainProgram pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutMainProgram pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetMainProgramName pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetMainProgramName pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetProgramName pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetProgramName pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetSysMainProgramName pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetSysMainProgramName pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcClearAccCycleTime pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetSyncSpdPosData pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetSyncSpdPosData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcSetSyncSpdPosData pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcSetSyncSpdPosData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcGetSystemDateTime pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcGetSystemDateTime pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcSetSystemDateTime pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcSetSystemDateTime pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP PLC
        /// <summary>
        /// The force and release overloads use typed pairs per bit kind. The array forms below take
        /// raw input instead.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcSetForceIOEnable pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcSetForceIOEnable pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcForceIBit pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcForceIBit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcForceOBit pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcForceOBit pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input for an array of bits, laid out by the caller in unmanaged memory, with a typed
        /// reply.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcForceIBitArray pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcForceOBitArray pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcReleaseHoldIBit pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcReleaseHoldIBit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcReleaseHoldOBit pBufferIn, Int32 dwSizeIn, ref Out_OCK_PlcReleaseHoldOBit pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_PlcHoldBitReset pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcGetHoldIBit pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_PlcGetHoldOBit pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcSetMCodeGroupTable pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP SWOP
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWOP_getNumOfOptionParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SWOP_isOptionEnabledParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_isOptionEnabledParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetEnabledToolNumberParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP System
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_GetLoaderAxesNumberParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP NC
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcRecordModeStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcIsRecordModeEnabled pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcPutMakerConfigInfo pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutMakerConfigInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetMakerConfigInfo pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_NcPutWorkRecordFlag pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutWorkRecordFlag pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_NcGetWorkRecordFlag pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP SWOP
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_SWOP_getOptionTryLeftTimeParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWOP_getOptionTryLeftTimeParams pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP PLC Update
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_UpdatePLC pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP Axis
        /// <summary>
        /// A typed request with the reply in raw memory sized by the caller.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_AxisStateGetValue lpBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);
        #endregion
        #region MultiTCP SWOP2
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWOP_getWorkPieceNumber pBufferOut, Int32 dwSizeOut);
        #endregion

        #region MultiTCP UT
        /// <summary>
        /// The UT channel overloads on #92 use typed struct pairs. The channel-state pair is also
        /// declared on KrnlAPI without a handle.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_UT_RequestUTChannel lpBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_RequestUTChannel pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_UT_SetCncUseTime lpBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_SetCncUseTime pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_UT_GetUTChannelState lpBufferIn, Int32 dwSizeIn, ref Out_OCK_UT_GetUTChannelState pBufferOut, Int32 dwSizeOut);
        #endregion

        #region MultiTCP OPLog
        /// <summary>
        /// Post and flush use typed structs, and the dump writes raw output.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_OPLogPostParams pBufferIn, Int32 dwSizeIn, ref Out_OCK_OPLogPostParams pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_OPLogFlush pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_OPLogDump pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);
        #endregion

        /// <summary>
        /// The link-handle counterpart of the earlier KrnlAPI overload with the same reply struct:
        /// raw input and a typed reply.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_NcPutRelativePositionParams pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Both bool parameters marshal as 4-byte BOOL values by default. The two Int32 arguments
        /// are passed unchanged, and the meaning of the int result is not mapped here.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#345")]
        public static extern Int32 NcRestartCNC(Int32 dwDelayTimeMilliseconds, Int32 dwTimeOutMilliseconds, bool bForce, bool bRestartClient);

        #region Advise & Unadvise


        /// <summary>
        /// Both pointers pass through as raw values, and lpdwCookie is marshalled by reference, so
        /// the native side can write the Int32 the caller then holds. If lpfnListener comes from
        /// Marshal.GetFunctionPointerForDelegate, the delegate has to stay referenced from managed
        /// code for as long as the native side may call it, because the raw pointer does not keep
        /// it from being collected.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#39")]
        public static extern Int32 NcAdvise(IntPtr lpfnListener,
                                            IntPtr objLink,
                                            ref Int32 lpdwCookie);

        /// <summary>
        /// Takes the cookie by value as a plain Int32. Nothing here tracks which cookies are live.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#40")]
        public static extern Int32 NcUnadvise(Int32 dwCookie);

        #endregion

        #region Control System

        /// <summary>
        /// A call with no arguments whose int result is returned unchanged.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#355")]
        public static extern Int32 NcStartControlSystem();
        #endregion

        /// <summary>
        /// CharSet.Unicode makes the StringBuilder travel as a wide-character buffer, filled in
        /// place. QueryRemoteCNCatLan wraps this import and maps its result codes.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#356", CharSet = CharSet.Unicode)]
        public static extern Int32 OCAPIQueryCNCatLan(StringBuilder lpBuffer, Int32 nLength);

        /// <summary>
        /// Called once, from the OCAPIPowerLine constructor, whose mapping turns its int result
        /// into TInitialErrorCode. The uint marshals as a 32-bit unsigned value and the bool as a
        /// 4-byte BOOL.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#357")]
        public static extern Int32 OCAPIInitEx(uint nRetriedTime, bool bStartNc);

        #region 2011/2/21  增加語系請在這裡宣告
        /// <summary>
        /// The key is marshalled as a wide string because of CharSet.Unicode. The result is a raw
        /// IntPtr, so the marshaller neither copies nor frees anything, and whoever reads it
        /// decides how to decode it and whether it may be freed.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#216", CharSet = CharSet.Unicode)]
        public static extern IntPtr ResMgr_Lookup(String lpszKey);
        /// <summary>
        /// PutLocaleID and GetLocaleID are a plain Int32 setter and getter, with no checking of the
        /// value on the managed side.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#212")]
        public static extern void ResMgr_PutLocaleID(Int32 NewID);
        [DllImport("OCAPI.dll", EntryPoint = "#213")]
        public static extern Int32 ResMgr_GetLocaleID();
        /// <summary>
        /// Fills a caller-owned StringBuilder as a wide-character buffer. nLength is passed beside
        /// it, and the marshaller's buffer comes from the builder's Capacity, so the two should
        /// agree.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#228", CharSet = CharSet.Unicode)]
        public static extern Int32 ResMgr_RemoteLookup(String lpszKey, StringBuilder lpBuffer, Int32 nLength);
        #endregion


        #region MultiTCP Syn
        /// <summary>
        /// Uses int where neighbouring declarations use Int32. Both name the same type, so the
        /// signature is identical to the Int32 form.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref Int32 NULL, int dwSizeIn, ref Out_OCK_isDeviceInfoReady pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_Syn_GetDevNum pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_GetDevID pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_GetDevID pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_GetDev pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_GetDev pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_GetDevModule pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_GetDevModule pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_GetModuleUnit pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_GetModuleUnit pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Open and close each have their own struct pair, so the two calls cannot share a reply
        /// variable.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_OpenBootMode pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_OpenBootMode pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_CloseBootMode pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_CloseBootMode pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// Raw input with a typed reply. The name ModlueBurnIn is used as it stands, and the caller
        /// lays out the input data.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_ModlueBurnIn pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, ref In_OCK_Syn_BurnInMonitor pBufferIn, Int32 dwSizeIn, ref Out_OCK_Syn_BurnInMonitor pBufferOut, Int32 dwSizeOut);
        #endregion





        /// <summary>
        /// The SWP overloads below go through #91. The two no-input ones use the ref Int32 form,
        /// and the rest carry typed requests.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWP_CycleStart pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref Int32 NULL, Int32 dwSizeIn, ref Out_OCK_SWP_Feedhold pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_JOG pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_JOG pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_Mode pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_Mode pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_MPG pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_MPG pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SetMachinePos pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SetMachinePos pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SetManualControl pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SetManualControl pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SingleBlock pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SingleBlock pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_IncrementFeed pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_IncrementFeed pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SetSpindleOverride pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SetSpindleOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SetFeedrateOverride pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SetFeedrateOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SetJogOverride pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SetJogOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_SWP_SetTravelOverride pBufferIn, Int32 dwSizeIn, ref Out_OCK_SWP_SetTravelOverride pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_SetNotchFilterData pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_SetNotchFilterData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetNotchFilterData pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_GetNotchFilterData pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_IsSupportAntiResonance pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_IsSupportAntiResonance pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_StartSystemIdentify pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_StartSystemIdentify pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetIdentifyResult pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_GetIdentifyResult pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetFftDataLength pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_GetFftDataLength pBufferOut, Int32 dwSizeOut);

        /// <summary>
        /// The frequency, gain and phase reads each write into raw memory sized by the caller,
        /// selected by their own In struct type.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetFrequencyData pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetGainData pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetPhaseData pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetNotchFilterDisplay pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_GetNotchFilterDisplay pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_GetResonancePoint pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_GetResonancePoint pBufferOut, Int32 dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#91")]
        public static extern Int32 KrnlAPI(Int32 dwCode, ref In_OCK_BODE_StopSystemIdentify pBufferIn, Int32 dwSizeIn, ref Out_OCK_BODE_StopSystemIdentify pBufferOut, Int32 dwSizeOut);

        #region MultiTCP Wave Tool
        /// <summary>
        /// The SD overloads use int where others use Int32; the signatures are the same, and each
        /// struct pair is distinct.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_IsSupportDAQ pBufferIn, int dwSizeIn, ref Out_OCK_SD_IsSupportDAQ pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_GetSampleFrequency pBufferIn, int dwSizeIn, ref Out_OCK_SD_GetSampleFrequency pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_GetSampleTime pBufferIn, int dwSizeIn, ref Out_OCK_SD_GetSampleTime pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_SetSampleDivider pBufferIn, int dwSizeIn, ref Out_OCK_SD_SetSampleDivider pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_PutDAQChSetting pBufferIn, int dwSizeIn, ref Out_OCK_SD_PutDAQChSetting pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_GetDAQChSetting pBufferIn, int dwSizeIn, ref Out_OCK_SD_GetDAQChSetting pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_EnableDAQChannel pBufferIn, int dwSizeIn, ref Out_OCK_SD_EnableDAQChannel pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_EnableSampleData pBufferIn, int dwSizeIn, ref Out_OCK_SD_EnableSampleData pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_EnableAuxiliarySignal pBufferIn, int dwSizeIn, ref Out_OCK_SD_EnableAuxiliarySignal pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_GetNumDAQChannel pBufferIn, int dwSizeIn, ref Out_OCK_SD_GetNumDAQChannel pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_SD_AdjustVelChirpSignal pBufferIn, int dwSizeIn, ref Out_OCK_SD_AdjustVelChirpSignal pBufferOut, int dwSizeOut);
        #endregion

        #region MultiTCP IOMap
        /// <summary>
        /// Three no-input IOMap queries differ only in their reply struct. The table load takes a
        /// typed request and writes raw output.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_IOMap_GetHint pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_IOMap_GetTableInfo pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref In_OCK_IOMap_LoadTable pBufferIn, int dwSizeIn, IntPtr pBufferOut, int dwSizeOut);

        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern int MultiTCPKrnlAPI(IntPtr lpLinkHandle, int dwCode, ref int NULL, int dwSizeIn, ref Out_OCK_IOMap_RestoreDefaultTable pBufferOut, int dwSizeOut);
        #endregion

        /// <summary>
        /// The untyped link-handle overload. Calls that pass IntPtr for both buffers bind here,
        /// with any dwCode and hand-marshalled memory on both sides.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#92")]
        public static extern Int32 MultiTCPKrnlAPI(IntPtr lpLinkHandle, Int32 dwCode, IntPtr pBufferIn, Int32 dwSizeIn, IntPtr pBufferOut, Int32 dwSizeOut);

        // nDest / nSrc: 0 = registry, 1 = global variable, 2 = PLC R register
        public static void CncSaveStringExt(int nDest, int nNo, string lpszVal)
        {
            // Converts the string to UTF-8 and writes it into consecutive integer slots from nNo
            // upward. Each slot holds four bytes, low byte first, and storage ends with a zero
            // byte that CncLoadStringExt stops at. An nDest outside 0 to 2 writes nothing. A null
            // lpszVal makes Encoding.GetBytes throw ArgumentNullException. Earlier contents of
            // higher slots are left as they were, which is harmless because loading stops at the
            // first zero byte.
            byte[] unicodeBytes = Encoding.Unicode.GetBytes(lpszVal);
            // The round trip through UTF-16 gives the same bytes as Encoding.UTF8.GetBytes on the
            // string. UTF-8 never produces a zero byte except for a NUL character, so a string
            // containing NUL is cut short there when it is loaded back.
            byte[] utf8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, unicodeBytes);

            // The loop below writes nothing for zero bytes, so an empty string needs this explicit
            // zero at nNo. Otherwise the old contents of that slot would be read back as the
            // string.
            if (utf8Bytes.Length == 0)
            {
                switch (nDest)
                {
                    case 0:
                        CKrnlAPI.RegistryPutValue(nNo, 0);
                        break;
                    case 1:
                        Cnc.GlobalVar[nNo] = (object)0;
                        break;
                    case 2:
                        CKrnlAPI.LgcPutRRegister(nNo, 0);
                        break;
                }
                return;
            }

            // nPos advances four bytes at a time, so the slots used are nNo to nNo plus the length
            // divided by 4, rounded down, plus one terminator slot when the length is a multiple
            // of four. A 5-byte string fills nNo and nNo+1; an 8-byte string fills nNo, nNo+1 and
            // a zero at nNo+2.
            for (int nPos = 0; nPos < utf8Bytes.Length; nPos += 4)
            {
                // The slot index is nNo plus the word number: bytes 8 to 11 go to nNo+2.
                int nIndex = nNo + nPos / 4;
                int nValue;

                // True when a full four-byte word is available from nPos. A trailing group of one
                // to three bytes falls through to the code after this block.
                if (nPos + 3 < utf8Bytes.Length)
                {
                    // Little-endian packing: "ABCD" is 0x41, 0x42, 0x43, 0x44, giving 65 + 66*256
                    // + 67*65536 + 68*16777216 = 1145258561. When the top byte is 0x80 or more,
                    // C#'s default unchecked arithmetic wraps the sum to a negative int. For
                    // "abcé", 61 62 63 C3 gives -1016896927. CncLoadStringExt masks each byte back
                    // out, so C3 returns intact.
                    nValue = utf8Bytes[nPos] + utf8Bytes[nPos + 1] * 256 + utf8Bytes[nPos + 2] * 256 * 256 + utf8Bytes[nPos + 3] * 256 * 256 * 256;
                    switch (nDest)
                    {
                        case 0:
                            CKrnlAPI.RegistryPutValue(nIndex, nValue);
                            break;
                        case 1:
                            Cnc.GlobalVar[nIndex] = (object)nValue;
                            break;
                        case 2:
                            CKrnlAPI.LgcPutRRegister(nIndex, nValue);
                            break;
                    }

                    // the last word was full, so a terminating zero word follows
                    if (nPos + 4 >= utf8Bytes.Length)
                    {
                        // Example: "ABCD" writes 1145258561 at nNo and 0 at nNo+1. Without that
                        // zero, the loader would read on into whatever nNo+1 held before.
                        switch (nDest)
                        {
                            case 0:
                                CKrnlAPI.RegistryPutValue(nIndex + 1, 0);
                                break;
                            case 1:
                                Cnc.GlobalVar[nIndex + 1] = (object)0;
                                break;
                            case 2:
                                CKrnlAPI.LgcPutRRegister(nIndex + 1, 0);
                                break;
                        }
                    }
                    // A full word never falls into the partial-word code below, whether or not a
                    // terminator was just written.
                    continue;
                }

                // One to three bytes remain. Their packed value leaves the upper bytes zero, and
                // that zero is the terminator, so no extra slot is written. Example: the fifth
                // byte of "ABCDE", 0x45, is stored as 69 at nNo+1.
                if (nPos + 2 < utf8Bytes.Length)
                    nValue = utf8Bytes[nPos] + utf8Bytes[nPos + 1] * 256 + utf8Bytes[nPos + 2] * 256 * 256;
                else if (nPos + 1 < utf8Bytes.Length)
                    nValue = utf8Bytes[nPos] + utf8Bytes[nPos + 1] * 256;
                else
                    nValue = utf8Bytes[nPos];

                // Same three destinations as the full-word case. An nDest outside 0 to 2 skips the
                // write for this word too.
                switch (nDest)
                {
                    case 0:
                        CKrnlAPI.RegistryPutValue(nIndex, nValue);
                        break;
                    case 1:
                        Cnc.GlobalVar[nIndex] = (object)nValue;
                        break;
                    case 2:
                        CKrnlAPI.LgcPutRRegister(nIndex, nValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads integer slots from nNo upward, splits each into four bytes low byte first, and
        /// collects bytes until the first zero byte, then decodes them as UTF-8. isPolling only
        /// chooses which accessor each slot is read through. An nSrc outside 0 to 2 leaves nValue
        /// at 0, so the result is the empty string. The loop has no slot limit of its own: it runs
        /// until a zero byte turns up.
        /// </summary>
        public static string CncLoadStringExt(int nSrc, int nNo, bool isPolling)
        {
            // Collects only non-zero bytes, so the terminator never reaches the decoder.
            List<byte> byteList = new List<byte>();
            byte[] wordBytes = new byte[4];
            // Set by the first zero byte. The rest of that word is ignored, and no further slot is
            // read.
            bool bEnd = false;
            int nValue = 0;

            while (!bEnd)
            {
                switch (nSrc)
                {
                    case 0:
                        // With isPolling, the value comes through Cnc.RegistryVar.Polling; without
                        // it, directly from CKrnlAPI.RegistryGetValue. Either way the source is
                        // slot nNo of the same space CncSaveStringExt writes with nDest 0.
                        nValue = isPolling ? Cnc.RegistryVar.Polling(nNo) : CKrnlAPI.RegistryGetValue(nNo);
                        break;
                    case 1:
                        // Global variables come back as objects, so Convert.ToInt32 is applied. A
                        // null converts to 0, which ends the string at once. Since the save side
                        // stores boxed ints, a slot written by CncSaveStringExt converts back to
                        // the same value.
                        nValue = isPolling ? Convert.ToInt32(Cnc.GlobalVar.Polling(nNo)) : Convert.ToInt32(Cnc.GlobalVar[nNo]);
                        break;
                    case 2:
                        // The PLC R-register counterpart, read through Cnc.PLC.RRegister.Polling
                        // or CKrnlAPI.LgcGetRRegister.
                        nValue = isPolling ? Cnc.PLC.RRegister.Polling(nNo) : CKrnlAPI.LgcGetRRegister(nNo);
                        break;
                }

                // Shift and mask undo the save side's packing, and & 0xFF also strips the sign
                // extension of a negative value. For -1016896927 the bytes come out as 61, 62, 63
                // and C3.
                wordBytes[0] = (byte)(nValue & 0xFF);
                wordBytes[1] = (byte)((nValue >> 8) & 0xFF);
                wordBytes[2] = (byte)((nValue >> 16) & 0xFF);
                wordBytes[3] = (byte)((nValue >> 24) & 0xFF);

                // Scans low byte first. A word such as 69 yields 0x45 and then hits 0 at the
                // second byte, so the loop ends after this slot. Bytes after a zero inside the
                // same word are never added.
                for (int i = 0; i < 4; i++)
                {
                    if (wordBytes[i] != 0)
                    {
                        byteList.Add(wordBytes[i]);
                    }
                    else
                    {
                        bEnd = true;
                        break;
                    }
                }
                // Moves to the next slot even after the end is found; the while test then stops
                // the loop, so the extra increment is never used.
                nNo++;
            }

            // For "abcé" stored across two slots, this holds 61 62 63 C3 A9.
            byte[] utf8Bytes = byteList.ToArray();
            // Together with the two lines after it, this gives the same string as
            // Encoding.UTF8.GetString on the collected bytes. An invalid UTF-8 sequence, such as a
            // multi-byte character cut off by a stray zero, decodes to the replacement character
            // rather than throwing.
            byte[] unicodeBytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, utf8Bytes);
            // Sizes the char array exactly to the UTF-16 data, so no padding characters end up in
            // the returned string.
            char[] chars = new char[Encoding.Unicode.GetCharCount(unicodeBytes, 0, unicodeBytes.Length)];
            Encoding.Unicode.GetChars(unicodeBytes, 0, unicodeBytes.Length, chars, 0);
            // An empty byte list produces the empty string.
            return new string(chars);
        }
    }
}
