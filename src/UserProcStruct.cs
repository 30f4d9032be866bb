/*
 * Declares fixed-layout output records for laser and robot calls; each begins with an Int32 hr
 * field, and some add a count or calibration results after it.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    struct Out_OCK_LASER_CopyDCTFromLsrToRL
    {
        public Int32 hr;
    };
    struct Out_OCK_LASER_ResetObjectLostNum
    {
        public Int32 hr;
    };
    struct Out_OCK_LASER_SetObjectOffsetAndAngle
    {
        public Int32 hr;
    };
    struct Out_OCK_LASER_GetObjectQueueRemNum
    {
        public Int32 hr;
        public Int32 nRemNum;
    };
    struct Out_OCK_LASER_GetObjectLostNum
    {
        public Int32 hr;
        public Int32 nObjectLostNum;
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct Out_OCK_ROBOT_ToolCrdCalibDoCalibration
    {
        public Int32  hr;
        public Int32 nReserved;
        /// <summary>
        /// ByValArray stores the elements inline at a fixed count: six doubles here and three in
        /// each of the next two arrays.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public double[] ToolData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] EEfPos;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] EEfPosMaxError;
        public double EEfPosMeanError;
    };
};
