/*
 * Asks the native library to apply the MMI thread affinity through a single bridge entry point
 * that takes a request code plus raw input and output buffers. SetMMICore forwards to the private
 * call, which returns true only when the bridge's return value and the hr written into the output
 * struct both equal zero.
 */
using System.Runtime.InteropServices;
using Calleno.OpenCNC.BridgeAPIStruct;


namespace Calleno.OpenCNC.Core
{
    /// <summary>
    /// OpenCNC Apt Layer Class
    /// </summary>
    public static class CoreAPI
    {
        private const int S_OK = 0;

        /// <summary>
        /// The native export is bound by ordinal rather than by name, and dwCode selects the
        /// request.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#90")]
        unsafe static extern int BridgeAPI(int dwCode, byte* pBufferIn, int dwSizeIn, byte* pBufferOut,
                                                   int dwSizeOut);

        public static bool SetMMICore()
        {
            return SetMMIThreadAffinity();
        }

        private unsafe static bool SetMMIThreadAffinity()
        {
            In_OCA_SetMMIThreadAffinity mIn = new In_OCA_SetMMIThreadAffinity();

            Out_OCA_SetMMIThreadAffinity mOut = new Out_OCA_SetMMIThreadAffinity();

            // Both structs are locals on the stack, so their addresses can be passed without
            // pinning; sizeof tells the native side how many bytes each buffer holds.
            int hr = BridgeAPI(Calleno.OpenCNC.BridgeAPI.OCA_CODE.OCA_SetMMIThreadAffinity,
                              (byte*)&mIn, sizeof(In_OCA_SetMMIThreadAffinity),
                              (byte*)&mOut, sizeof(Out_OCA_SetMMIThreadAffinity));

            // A nonzero bridge result means the call itself failed, so mOut is not read.
            if (hr != S_OK)
                return false;
            return mOut.hr == S_OK;
        }
    }
}
