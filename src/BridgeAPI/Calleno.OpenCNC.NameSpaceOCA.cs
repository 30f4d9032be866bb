/*
 * Builds the integer command codes used on the bridge interface. Each code packs an interface type
 * and a function number into one int, and every public code is computed once, when the type is
 * first initialised.
 */
namespace Calleno.OpenCNC.BridgeAPI
{
    /// <summary>
    /// 作為 UIWrapper 與 MachineMon 界面的常數儲存區塊
    /// </summary>
    static class OCA_CODE
    {
        private enum EOCA_API { API = 1 };

        private static int CODE(EOCA_API InterfaceType, int Function)
        {
            // The interface type goes above bit 10 and the function number sits in the low 10
            // bits. For example, API (1) with function 8 gives 1<<10 | 8 = 1032.
            return ((int)InterfaceType << 10) | Function;
        }

        /// <summary>
        /// Function number 9 is not assigned in this list.
        /// </summary>
        public static readonly int GetHMIKey                        = CODE(EOCA_API.API, 1);
        public static readonly int isTCPIPMode                      = CODE(EOCA_API.API, 2);
        public static readonly int RegisterDipoleDevice             = CODE(EOCA_API.API, 3);
        public static readonly int UnRegisterDipoleDevice           = CODE(EOCA_API.API, 4);
        public static readonly int OCA_SetMMIThreadAffinity         = CODE(EOCA_API.API, 5);
        public static readonly int TCPGetAllFileList                = CODE(EOCA_API.API, 6);
        public static readonly int InstallCommand                   = CODE(EOCA_API.API, 7);
        public static readonly int ProgExecute                      = CODE(EOCA_API.API, 8);
        public static readonly int FetchSharedMemory                = CODE(EOCA_API.API, 10);
    }
}
//$INSERT_ENDOFFILE$
