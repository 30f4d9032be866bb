/*
 * Declares the data layouts passed between managed code and the controller's bridge calls.
 * TOcVariant overlays an integer and a double in the same eight bytes. TDevice and TDeviceInfo
 * describe a device and its value. The In_/Out_ structs group each call's inputs and its results.
 * Every Out_ struct carries an int hr. Field order and offsets are the contract.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
namespace Calleno.OpenCNC.BridgeAPIStruct
{
    /// <summary>
    /// Explicit layout puts both value fields at offset 8. That keeps DoubleVal 8-byte aligned and
    /// makes the struct 16 bytes. Writing nLongVal overwrites the low bytes of DoubleVal and the
    /// reverse, so only one of them holds a meaningful value at a time.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct TOcVariant
    {
        [FieldOffset(0)]
        public EOcVariantType nValType;
        [FieldOffset(8)]
        public Int32  nLongVal;
        [FieldOffset(8)]
        public double DoubleVal;
    }

    /// <summary>
    /// Four bytes followed by an Int32 give an 8-byte layout with no padding. TDeviceInfo then
    /// places ocVal at offset 8, for 24 bytes in all.
    /// </summary>
    public struct TDevice
    {
        public Byte nDevType;
        public Byte nCoordID;
        public Byte nGroupID;
        public Byte nFormat;
        public Int32 nNo;
    }

    public struct TDeviceInfo
    {
        public TDevice    tDevice;
        public TOcVariant ocVal;
    }
}

namespace Calleno.OpenCNC.BridgeAPIStruct
{
    public struct Out_OCA_isTCPIPModeParams
    {
        public int hr;
        public int isTCPIPMode;
    }

    public struct Out_OCA_RegisterDipoleDeviceParams
    {
        public int hr;
    }

    public struct Out_OCA_UnRegisterDipoleDeviceParams
    {
        public int hr;
    }

    public struct In_OCA_FetchSharedMemoryParams
    {
        public TDevice   tDev;
    }

    public struct Out_OCA_FetchSharedMemoryParams
    {
        public int hr;
        public TOcVariant lpOcVal;
    }

    /// <summary>
    /// pDevice is a raw pointer, so this struct can only be filled in an unsafe context. Any
    /// managed array it points into must stay pinned for as long as the pointer is in use.
    /// </summary>
    public struct In_OCA_RegisterDipoleDeviceParams
    {
        public IntPtr IdKey;
        public int nDeviceNum;
        unsafe public TDevice* pDevice;
    }

    public struct In_OCA_ProgExecuteParams
    {
        public IntPtr hClientLink;
        public IntPtr ProgFullPath;
    }

    public struct Out_OCA_ProgExecuteParams
    {
        public int hr;
    }
    
    public struct Out_OCA_GetHMIKeyParams
    {
        public int hr;
        public int nKey;
    }

    public struct In_OCA_TCPGetAllFileListParams
        {
        unsafe public char* szDirPath;
    }

    public struct Out_OCA_TCPGetAllFileListParams
        {
        public int hr;
        unsafe public char* szAllFilePathList;
    }

    public struct In_OCA_UnRegisterDipoleDeviceParams
    {
        public IntPtr hWnd;
    }
  
    public struct In_OCA_InstallCommandParams
    {
        public uint uMethod;
    }
    public struct Out_OCA_InstallCommandParams
    {
        public int hr;
    }

 
}
