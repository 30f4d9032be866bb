/*
 * Wraps serial servo parameter access for normal axes. Every call goes to CKrnlAPI with
 * AxisType.NormalAxis. Each per-axis method takes a zero-based axis ID and adds one before
 * forwarding it. Status codes come back either cast to EParamStatus or as raw ints.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calleno.OpenCNC
{
    public class SerialServo
    {
        /// <summary>
        /// Asks the kernel on every access, so the result is not cached.
        /// </summary>
        public static bool isAxesParamReady { get { return CKrnlAPI.SerialParam_IsReady(SerialServoEnum.AxisType.NormalAxis); } }
        public static int AxisParamGetCapacity(int nAxisID)
        {
            // The ID becomes one-based for the kernel, so axis 0 becomes 1 and axis 2 becomes 3.
            // The same shift appears in each per-axis method below.
            nAxisID++;
            return CKrnlAPI.SerialParam_GetCapacity(SerialServoEnum.AxisType.NormalAxis, nAxisID);
        }
        public static SerialServoEnum.EParamStatus AxisParamGetValue(int nAxisID, int nParamNo, ref int nValue)
        {
            nAxisID++;
            return (SerialServoEnum.EParamStatus)CKrnlAPI.SerialParam_GetValue(SerialServoEnum.AxisType.NormalAxis, nAxisID, nParamNo, ref nValue);
        }
        public static SerialServoEnum.EParamStatus AxisParamPutValue(int nAxisID, int nParamNo, int nValue)
        {
            nAxisID++;
            return (SerialServoEnum.EParamStatus)CKrnlAPI.SerialParam_PutValue(SerialServoEnum.AxisType.NormalAxis, nAxisID, nParamNo, nValue);
        }
        public static int AxisParamGetStatus(int nAxisID, int nParamNo)
        {
            nAxisID++;
            return CKrnlAPI.SerialParam_GetStatus(SerialServoEnum.AxisType.NormalAxis, nAxisID, nParamNo);
        }
        /// <summary>
        /// Takes no axis ID and calls the AxisParam API rather than SerialParam, so it needs no
        /// index shift.
        /// </summary>
        public static int[] AxisParamGetTypeOfChArray()
        {
            return CKrnlAPI.AxisParam_GetTypeOfChArray();
        }
        public static SerialServoEnum.EParamStatus AxisParamDump(int nAxisID, int nLength, ref List<SerialServoStruct.TSerialParamSpec> SerialParamSpec, ref int nHexFormat)
        {
            nAxisID++;
            // Both ref arguments let the kernel call fill the spec list and the hex format flag.
            // nLength is passed on unchanged.
            return (SerialServoEnum.EParamStatus)CKrnlAPI.SerialParam_Dump(SerialServoEnum.AxisType.NormalAxis, nAxisID, nLength, ref SerialParamSpec, ref nHexFormat);
        }
        public static SerialServoEnum.EParamStatus AxisParamReloadValue(int nAxisID, int nParamNo)
        {
            nAxisID++;
            return (SerialServoEnum.EParamStatus)CKrnlAPI.SerialParam_ReloadValue(SerialServoEnum.AxisType.NormalAxis, nAxisID, nParamNo);
        }
    }

}
