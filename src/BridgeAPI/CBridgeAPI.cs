/*
 * Wraps one native entry point, OcApi.BridgeAPI, which takes an operation code and pointers to an
 * input and an output struct, each with a byte size. Each method builds both structs as locals,
 * fills the input and passes both addresses. The methods that report a result count a nonzero
 * return from the bridge, or a nonzero hr field in the output, as failure. The device-read
 * overloads fill in default values and all lead to one byte-level overload, which turns the
 * returned variant into a boxed double, a boxed long value or a Vacant object. Registration pins
 * an array of device descriptors for the length of the call, and strings are passed either as
 * pinned chars or as a BSTR.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Calleno.OpenCNC.BridgeAPI
{
    /// <summary>
    /// Every member is static and the class keeps no fields besides a constant, so each call starts
    /// from newly built structs and nothing carries over from one call to the next.
    /// </summary>
    public class CBridgeAPI
    {
        /// <summary>
        /// The success value is tested against both the bridge return and the output hr. Any other
        /// value, negative or positive, counts as failure.
        /// </summary>
        const int S_OK = (int)0;
        /// <summary>
        /// Fetch the device value. If it's PSEG device, NC will update automatically.
        /// If it's GSP device, user should use CncSetGlobalStringParameter/CncSetGlobalParameter to update.
        /// </summary>
        /// <param name="DevObj"> CncDeviceObject</param>
        /// <returns> The device value, or null when failed.</returns>
        public static object FetchValueFromDeviceBuffer(CncDeviceObject DevObj)
        {
            // Passes the object's own type, number, axis group, coordinate and format, so the read
            // uses exactly the descriptor the caller built.
            return FetchValueFromDeviceBuffer(DevObj.DeviceType, DevObj.No, DevObj.AxisGroupID, DevObj.CoordID, DevObj.Format);
        }

        public static object FetchValueFromDeviceBuffer(EDevice_Type EDevType, int nNo)
        {
            // Sets group and coordinate to 0 and format to 1. For example, (type T, 5) becomes
            // ((byte)T, 5, 0, 0, 1).
            return FetchValueFromDeviceBuffer(((byte)EDevType), nNo, 0, 0, 1);
        }


        public static object FetchValueFromDeviceBuffer(EDevice_Type EDevType, int nNo, int nGroupID)
        {
            // Convert.ToByte throws OverflowException when nGroupID is below 0 or above 255, so an
            // out-of-range group fails here before any bridge call is made.
            return FetchValueFromDeviceBuffer(((byte)EDevType), nNo, Convert.ToByte(nGroupID), 0, 1);
        }
        /// <summary>
        /// This is the core read, and the other three overloads end up here. It copies the five
        /// descriptor fields into the input struct, calls the bridge and reads the variant from the
        /// output.
        /// </summary>
        unsafe public static object FetchValueFromDeviceBuffer(byte nDevType, int nNo, byte nGroupID, byte nCoordID, byte nFormat)
        {
            BridgeAPIStruct.In_OCA_FetchSharedMemoryParams tIn_OCA_FetchSharedMemoryParams = new BridgeAPIStruct.In_OCA_FetchSharedMemoryParams();
            BridgeAPIStruct.Out_OCA_FetchSharedMemoryParams tOut_OCA_FetchSharedMemoryParams = new BridgeAPIStruct.Out_OCA_FetchSharedMemoryParams();
            tIn_OCA_FetchSharedMemoryParams.tDev.nDevType = nDevType;
            tIn_OCA_FetchSharedMemoryParams.tDev.nNo = nNo;
            tIn_OCA_FetchSharedMemoryParams.tDev.nGroupID = nGroupID;
            tIn_OCA_FetchSharedMemoryParams.tDev.nCoordID = nCoordID;
            tIn_OCA_FetchSharedMemoryParams.tDev.nFormat = nFormat;

            // Both structs are locals on the stack, so their addresses can be taken with & and
            // need no pinning. The sizes passed are the real struct sizes from sizeof.
            Int32 nRet = OcApi.BridgeAPI(OCA_CODE.FetchSharedMemory,
                            (byte*)&tIn_OCA_FetchSharedMemoryParams, sizeof(BridgeAPIStruct.In_OCA_FetchSharedMemoryParams),
                            (byte*)&tOut_OCA_FetchSharedMemoryParams, sizeof(BridgeAPIStruct.Out_OCA_FetchSharedMemoryParams));
            // When the bridge call itself fails, the method returns null before the output struct
            // is read.
            if (nRet != S_OK)
            {
                return null;
            }
            // The call can succeed while the output still reports failure in hr. That case also
            // returns null, so the caller cannot tell the two failures apart.
            if (tOut_OCA_FetchSharedMemoryParams.hr != S_OK)
            {
                return null;
            }
            object objret = new object();
            // Only DOUBLE and LONG give a number. VACANT and any unknown type tag both give a new
            // Vacant instance, so a result that is not null may still not be numeric.
            switch (tOut_OCA_FetchSharedMemoryParams.lpOcVal.nValType)
            {
                case EOcVariantType.DOUBLE:
                    objret = tOut_OCA_FetchSharedMemoryParams.lpOcVal.DoubleVal;
                    break;
                case EOcVariantType.LONG:
                    objret = tOut_OCA_FetchSharedMemoryParams.lpOcVal.nLongVal;
                    break;
                case EOcVariantType.VACANT:
                default:
                    objret = new Vacant();
                    break;
            }
            return objret;
        }

        /// <summary>
        /// Register the system variables read by HMI. Once you register, NC will fill the data of the system variables with the period.
        /// </summary>
        /// <param name="IdKey"> Handle</param>
        /// <param name="pDevObjList"> Device list</param>
        unsafe public static void RegisterDipoleDevices(IntPtr IdKey, List<CncDeviceObject> pDevObjList)
        {
            BridgeAPIStruct.In_OCA_RegisterDipoleDeviceParams tIn_OCA_RegisterDipoleDeviceParams = new BridgeAPIStruct.In_OCA_RegisterDipoleDeviceParams();
            BridgeAPIStruct.Out_OCA_RegisterDipoleDeviceParams tOut_OCA_RegisterDipoleDeviceParams = new BridgeAPIStruct.Out_OCA_RegisterDipoleDeviceParams();
            tIn_OCA_RegisterDipoleDeviceParams.IdKey = IdKey;
            // The count sent to the bridge is the list count. An empty list gives a count of 0 and
            // a zero-length array.
            tIn_OCA_RegisterDipoleDeviceParams.nDeviceNum = pDevObjList.Count;

            // TDevice has to be a value type for fixed to take a pointer to it, so these elements
            // are filled in place with no separate allocation.
            BridgeAPIStruct.TDevice[] devList = new BridgeAPIStruct.TDevice[pDevObjList.Count];
            for (int i = 0; i < pDevObjList.Count; i++)
            {
                devList[i].nDevType = pDevObjList[i].DeviceType;
                devList[i].nCoordID = pDevObjList[i].CoordID;
                devList[i].nGroupID = pDevObjList[i].AxisGroupID;
                devList[i].nFormat = pDevObjList[i].Format;
                devList[i].nNo = pDevObjList[i].No;
            }

            // fixed pins the array so that the pointer stored in the input struct stays valid
            // while the bridge reads it. An empty array pins to a null pointer. The pointer must
            // not be used once the block ends.
            fixed (BridgeAPIStruct.TDevice* pDevice = devList)
            {
                tIn_OCA_RegisterDipoleDeviceParams.pDevice = pDevice;
                // Neither the bridge return nor the output hr is checked, so the caller gets no
                // sign of whether registration worked.
                OcApi.BridgeAPI(OCA_CODE.RegisterDipoleDevice, (byte*)&tIn_OCA_RegisterDipoleDeviceParams, sizeof(BridgeAPIStruct.In_OCA_RegisterDipoleDeviceParams),
                                (byte*)&tOut_OCA_RegisterDipoleDeviceParams, sizeof(BridgeAPIStruct.Out_OCA_RegisterDipoleDeviceParams));
            }
        }

        /// <summary>
        /// Unregister the system variable which sends imformation to HMI
        /// </summary>
        /// <param name="hWnd"> Handle</param>
        unsafe public static void UnRegisterDipoleDevices(IntPtr hWnd)
        {
            BridgeAPIStruct.In_OCA_UnRegisterDipoleDeviceParams tIn_OCA_UnRegisterDipoleDeviceParams = new BridgeAPIStruct.In_OCA_UnRegisterDipoleDeviceParams();
            BridgeAPIStruct.Out_OCA_UnRegisterDipoleDeviceParams tOut_OCA_UnRegisterDipoleDeviceParams = new BridgeAPIStruct.Out_OCA_UnRegisterDipoleDeviceParams();

            // Only the handle is sent, and no result is checked after the call.
            tIn_OCA_UnRegisterDipoleDeviceParams.hWnd = hWnd;

            OcApi.BridgeAPI(OCA_CODE.UnRegisterDipoleDevice,
                            (byte*)&tIn_OCA_UnRegisterDipoleDeviceParams, 4,
                            (byte*)&tOut_OCA_UnRegisterDipoleDeviceParams, 4);
        }

        /// <summary>
        /// Get the paths of all files under a folder of the controller, each followed by ';'.
        /// </summary>
        /// <param name="szDirPath"> Folder on the controller.</param>
        /// <param name="szAllFilePathList"> The list.</param>
        /// <returns> Whether it's success or failed.</returns>
        unsafe public static bool TCPGetAllFileList(string szDirPath, ref string szAllFilePathList)
        {
            BridgeAPIStruct.In_OCA_TCPGetAllFileListParams tIn_OCA_TCPGetAllFileListParams = new BridgeAPIStruct.In_OCA_TCPGetAllFileListParams();
            BridgeAPIStruct.Out_OCA_TCPGetAllFileListParams tOut_OCA_TCPGetAllFileListParams = new BridgeAPIStruct.Out_OCA_TCPGetAllFileListParams();
            // The path string is pinned so its UTF-16 characters can be passed by pointer. The
            // pointer is valid only inside this block, which is why the call and its checks stay
            // inside it.
            fixed (char* pDirPath = szDirPath)
            {
                tIn_OCA_TCPGetAllFileListParams.szDirPath = pDirPath;
                Int32 nRet = OcApi.BridgeAPI(OCA_CODE.TCPGetAllFileList,
                                (byte*)&tIn_OCA_TCPGetAllFileListParams, sizeof(BridgeAPIStruct.In_OCA_TCPGetAllFileListParams),
                                (byte*)&tOut_OCA_TCPGetAllFileListParams, sizeof(BridgeAPIStruct.Out_OCA_TCPGetAllFileListParams));
                if (nRet != S_OK || tOut_OCA_TCPGetAllFileListParams.hr != S_OK)
                {
                    // On failure, szAllFilePathList keeps whatever value the caller passed in.
                    return false;
                }
            }
            // This runs after the fixed block because it reads only the output struct and no
            // longer needs the pinned path.
            szAllFilePathList = new string(tOut_OCA_TCPGetAllFileListParams.szAllFilePathList);
            return true;
        }

        /// <summary>
        /// Install commands.
        /// </summary>
        /// <param name="uMethod">Install method.</param>
        /// <returns> Whether it's success or failed.</returns>
        unsafe public static bool InstallCommand(uint uMethod)
        {
            BridgeAPIStruct.In_OCA_InstallCommandParams tIn_OCA_InstallCommandParams = new BridgeAPIStruct.In_OCA_InstallCommandParams();
            BridgeAPIStruct.Out_OCA_InstallCommandParams tOut_OCA_InstallCommandParams = new BridgeAPIStruct.Out_OCA_InstallCommandParams();
            // uMethod is passed through unchanged. No range check is made on this side.
            tIn_OCA_InstallCommandParams.uMethod = uMethod;

            // Both the return code of the bridge call and the hr field in the output are checked.
            Int32 nRet = OcApi.BridgeAPI(OCA_CODE.InstallCommand,
                            (byte*)&tIn_OCA_InstallCommandParams, 4,
                            (byte*)&tOut_OCA_InstallCommandParams, 4);
            if (nRet != S_OK)
            {
                return false;
            }
            if (tOut_OCA_InstallCommandParams.hr != S_OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sending program to NC for execution.
        /// </summary>
        /// <param name="lpLinkHandle"> Client link handle.</param>
        /// <param name="szProgFullPath"> Program full path.</param>
        /// <returns> Whether it's success or failed.</returns>
        unsafe public static bool ProgExecute(IntPtr lpLinkHandle, string szProgFullPath)
        {
            BridgeAPIStruct.In_OCA_ProgExecuteParams tIn_OCA_ProgExecuteParams = new BridgeAPIStruct.In_OCA_ProgExecuteParams();
            BridgeAPIStruct.Out_OCA_ProgExecuteParams tOut_OCA_ProgExecuteParams = new BridgeAPIStruct.Out_OCA_ProgExecuteParams();
            tIn_OCA_ProgExecuteParams.hClientLink = lpLinkHandle;
            // The path goes to the bridge as a BSTR allocated by Marshal.StringToBSTR, unlike
            // TCPGetAllFileList, which passes a pinned char pointer.
            tIn_OCA_ProgExecuteParams.ProgFullPath = Marshal.StringToBSTR(szProgFullPath);
            Int32 nRet = OcApi.BridgeAPI(OCA_CODE.ProgExecute,
                            (byte*)&tIn_OCA_ProgExecuteParams, 8,
                            (byte*)&tOut_OCA_ProgExecuteParams, sizeof(BridgeAPIStruct.Out_OCA_ProgExecuteParams));
            // A failed bridge call and a failure reported in hr both return false, so the caller
            // cannot tell them apart.
            if (nRet != S_OK)
            {
                return false;
            }
            if (tOut_OCA_ProgExecuteParams.hr != S_OK)
            {
                return false;
            }
            return true;
        }
    }
}
