/*
 * Exposes the laser axis parameters, global laser parameters, print data and correction-table
 * settings of the native kernel as static calls on CKrnlAPI, and each call sends one OCK_CODE with
 * an input and an output block through OcApi.KrnlAPI. Fixed-size requests pass managed In_/Out_
 * structs by ref with their Marshal.SizeOf sizes. Variable-length requests use unmanaged HGlobal
 * buffers that JMarshal helpers size from an element count and then pack or unpack. Most calls
 * check both the status KrnlAPI returns and the hr the kernel writes into the output. Each array
 * reader first asks the kernel for a count or capacity and sizes its buffer and arrays from that,
 * so the count call comes first.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    partial class CKrnlAPI
    {
        /// <summary>
        /// Reads one parameter of one axis. If the kernel call or the controller fails, its status
        /// code comes back in place of the value.
        /// </summary>
        public static long LASER_GAxisParamGetValue(int nAxisID, int nNO)
        {
            // Both blocks are fresh structs, so any field not set below goes to the kernel as its
            // default value.
            In_OCK_LASER_GAxisParamGetValue inVal = new In_OCK_LASER_GAxisParamGetValue();
            Out_OCK_LASER_GAxisParamGetValue outVal = new Out_OCK_LASER_GAxisParamGetValue();

            inVal.nAxisID = nAxisID;
            inVal.nNo = nNO;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GAxisParamGetValue, ref inVal,
            Marshal.SizeOf(inVal), ref outVal, Marshal.SizeOf(outVal));
            if (FAILED(hr)) { return hr; }
            if (FAILED(outVal.hr)) { return outVal.hr; }
            return outVal.nValue;
        }

        /// <summary>
        /// Returns how many parameter entries the given axis holds. A failure at either status
        /// level returns 0, so a caller cannot tell an empty table from a failed query.
        /// </summary>
        public static int LASER_GAxisParamGetCapacity(int nAxisID)
        {
            In_OCK_LASER_GAxisParamGetCapacity inParams = new In_OCK_LASER_GAxisParamGetCapacity();
            Out_OCK_LASER_GAxisParamGetCapacity outParams = new Out_OCK_LASER_GAxisParamGetCapacity();

            inParams.nAxisID = nAxisID;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GAxisParamGetCapacity,
                ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return 0;
            }
            if (FAILED(outParams.hr))
            {
                return 0;
            }

            return outParams.nValue;
        }

        /// <summary>
        /// Dumps the axis parameter table into a TParamSpec array. The capacity query sizes both
        /// the unmanaged buffer and the result array, and nLength is only forwarded to the kernel.
        /// If the capacity query fails it yields 0, and the buffer and array are then sized for
        /// zero entries.
        /// </summary>
        public static TParamSpec[] LASER_GAxisParamDump(int nAxisID, int nLength)
        {
            int nCapa = LASER_GAxisParamGetCapacity(nAxisID);

            // The same SizeOfOut_OCK_ParamDumpParams(nCapa) value is used again as the output size
            // in the kernel call, so the kernel is told exactly how large this buffer is.
            IntPtr pOutput = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapa));
            if (pOutput == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_LASER_GAxisParamDump inParams = new In_OCK_LASER_GAxisParamDump();

            inParams.nAxisID = nAxisID;
            inParams.nLength = nLength;

            // The output is a raw buffer and not an Out_ struct, so no hr is read here. The entry
            // statuses are checked by the conversion step below.
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GAxisParamDump,
            ref inParams, Marshal.SizeOf(inParams),
            pOutput, JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapa));
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutput);
                return null;
            }

            // The array gets nCapa entries before the conversion fills it, so its length follows
            // the capacity and not nLength.
            TParamSpec[] retVal = new TParamSpec[nCapa];

            // The conversion returns its own status, and a failure there discards the whole dump
            // and returns null.
            hr = JMarshal.PtrToOut_OCK_ParamDumpParams(pOutput, ref retVal, nCapa);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutput);
                return null;
            }
            // The buffer is freed on every path once it has been allocated: after a failed call,
            // after a failed conversion and here on success.
            JMarshal.FreeHGlobal(pOutput);

            return retVal;
        }

        /// <summary>
        /// Loads the axis parameters from the named file through the kernel, and returns true only
        /// when both statuses succeed.
        /// </summary>
        public static bool LASER_GAxisParamImport(int nAxisID, string szfilename)
        {
            // A name longer than SIZE_DEF.STR returns false before any kernel call, because the
            // filename field of the input struct is marshalled with that fixed size. A name one
            // character over the limit never reaches the kernel.
            if (szfilename.Length > SIZE_DEF.STR)
            {
                return false;
            }

            In_OCK_LASER_GAxisParamImport inParams = new In_OCK_LASER_GAxisParamImport();
            Out_OCK_LASER_GAxisParamImport outParams = new Out_OCK_LASER_GAxisParamImport();

            inParams.nAxisID = nAxisID;
            inParams.filename = szfilename;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GAxisParamImport,
                ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return false;
            }
            if (FAILED(outParams.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the axis parameters to the named file. The length check and the two status checks
        /// match LASER_GAxisParamImport.
        /// </summary>
        public static bool LASER_GAxisParamExport(int nAxisID, string szfilename)
        {
            if (szfilename.Length > SIZE_DEF.STR)
            {
                return false;
            }

            In_OCK_LASER_GAxisParamExport inParams = new In_OCK_LASER_GAxisParamExport();
            Out_OCK_LASER_GAxisParamExport outParams = new Out_OCK_LASER_GAxisParamExport();

            inParams.nAxisID = nAxisID;
            inParams.filename = szfilename;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GAxisParamExport,
                ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return false;
            }
            if (FAILED(outParams.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets one global laser parameter, chosen by number, to newVal. It returns false if either
        /// status fails and does not report which one.
        /// </summary>
        public static bool LASER_ParamPutValue(int nNo, int newVal)
        {
            In_OCK_LASER_ParamPutValue inParams = new In_OCK_LASER_ParamPutValue();
            Out_OCK_LASER_ParamPutValue outParams = new Out_OCK_LASER_ParamPutValue();

            inParams.nNo = nNo;
            inParams.newVal = newVal;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_ParamPutValue,
        ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return false;
            }
            if (FAILED(outParams.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads one global laser parameter by number. The value and status codes share the long
        /// return, so the caller must know which values are valid parameters.
        /// </summary>
        public static long LASER_ParamGetValue(int nNO)
        {
            In_OCK_LASER_ParamGetValue inParams = new In_OCK_LASER_ParamGetValue();
            Out_OCK_LASER_ParamGetValue outParams = new Out_OCK_LASER_ParamGetValue();

            inParams.nNo = nNO;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_ParamGetValue,
        ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            // When the kernel call itself fails, its status is returned in place of the value, as
            // in LASER_GAxisParamGetValue.
            if (FAILED(hr))
            {
                return hr;
            }
            if (FAILED(outParams.hr))
            {
                return hr;
            }



            return outParams.nValue;
        }

        /// <summary>
        /// Returns the size of the global parameter table, and 0 on any failure. LASER_ParamDump
        /// uses this value to size its buffer and result.
        /// </summary>
        public static int LASER_ParamGetCapacity()
        {
            In_OCK_LASER_ParamGetCapacity inParams = new In_OCK_LASER_ParamGetCapacity();
            Out_OCK_LASER_ParamGetCapacity outParams = new Out_OCK_LASER_ParamGetCapacity();

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_ParamGetCapacity,
                ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return 0;
            }
            if (FAILED(outParams.hr))
            {
                return 0;
            }

            return outParams.nValue;
        }

        /// <summary>
        /// Dumps the global parameter table. The steps match LASER_GAxisParamDump with no axis id:
        /// get the capacity, allocate an unmanaged buffer, call the kernel, convert into nCapa
        /// entries, then free the buffer. Any failure returns null.
        /// </summary>
        public static TParamSpec[] LASER_ParamDump(int nLength)
        {
            int nCapa = LASER_ParamGetCapacity();

            IntPtr pOutput = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapa));
            if (pOutput == IntPtr.Zero)
            {
                return null;
            }

            In_OCK_LASER_ParamDump inParams = new In_OCK_LASER_ParamDump();

            inParams.nLength = nLength;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_ParamDump,
            ref inParams, Marshal.SizeOf(inParams),
            pOutput, JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapa));
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutput);
                return null;
            }

            TParamSpec[] retVal = new TParamSpec[nCapa];

            // The conversion status decides success. A kernel call that succeeded still gives null
            // if the conversion reports a failure.
            hr = JMarshal.PtrToOut_OCK_ParamDumpParams(pOutput, ref retVal, nCapa);

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutput);
                return null;
            }
            JMarshal.FreeHGlobal(pOutput);

            return retVal;
        }

        /// <summary>
        /// Loads the global parameters from a file. A name longer than SIZE_DEF.STR is rejected
        /// before the call because it would not fit the fixed-size filename field.
        /// </summary>
        public static bool LASER_ParamImport(string szfilename)
        {
            if (szfilename.Length > SIZE_DEF.STR)
            {
                return false;
            }

            In_OCK_LASER_ParamImport inParams = new In_OCK_LASER_ParamImport();
            Out_OCK_LASER_ParamImport outParams = new Out_OCK_LASER_ParamImport();

            inParams.filename = szfilename;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_ParamImport,
                ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return false;
            }
            if (FAILED(outParams.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the global parameters to a file. The length check and the two status checks match
        /// LASER_ParamImport.
        /// </summary>
        public static bool LASER_ParamExport(string szfilename)
        {
            if (szfilename.Length > SIZE_DEF.STR)
            {
                return false;
            }

            In_OCK_LASER_ParamExport inParams = new In_OCK_LASER_ParamExport();
            Out_OCK_LASER_ParamExport outParams = new Out_OCK_LASER_ParamExport();

            inParams.filename = szfilename;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_ParamExport,
                ref inParams, Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));

            if (FAILED(hr))
            {
                return false;
            }
            if (FAILED(outParams.hr))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Asks how much space is left in the kernel's print-data buffer. No input block is sent,
        /// so the input pointer is IntPtr.Zero with size 0. A result of 0 means either no free
        /// space or a failed query.
        /// </summary>
        public static int LASER_QueryLaserFreeBufferSize()
        {
            int retVal = 0;
            Out_OCK_LASER_queryLaserFreeBufferSize outParams = new Out_OCK_LASER_queryLaserFreeBufferSize();
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_QueryLaserFreeBufferSize,
                     IntPtr.Zero, 0, ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr))
            {
                return 0;
            }
            if (FAILED(outParams.hr))
            {
                return 0;
            }
            retVal = outParams.nFreeSize;
            return retVal;
        }

        /// <summary>
        /// Sends nDataSize bytes of print data to the kernel as one raw block. The bytes are copied
        /// from the start of data into an unmanaged buffer, and that buffer's address and size are
        /// the input of the call.
        /// </summary>
        public static bool LASER_PutPrintData(byte[] data, int nDataSize)
        {
            IntPtr ptrVal = System.Runtime.InteropServices.Marshal.AllocHGlobal(nDataSize);
            if (ptrVal == System.IntPtr.Zero)
                return false;
            Marshal.Copy(data, 0, ptrVal, nDataSize);
            Out_OCK_LASER_putPrintData outParams = new Out_OCK_LASER_putPrintData();
            int hr = -1;
            hr = OcApi.KrnlAPI(OCK_CODE.LASER_PutPrintData, ptrVal,
                nDataSize,
                ref outParams, Marshal.SizeOf(outParams));
            // The buffer is freed right after the call and before either status is examined, so
            // every return path after the copy releases it.
            Marshal.FreeHGlobal(ptrVal);
            if (FAILED(hr))
            {
                return false;
            }
            if (FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores nType as the kernel's table-creation mode. A failure at either status level gives
        /// false.
        /// </summary>
        public static bool LASER_SetCreateTableMode(int nType)
        {
            In_OCK_LASER_SetCreateTableMode inParams = new In_OCK_LASER_SetCreateTableMode();
            Out_OCK_LASER_SetCreateTableMode outParams = new Out_OCK_LASER_SetCreateTableMode();
            inParams.nMode =nType;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetCreateTableMode, ref inParams,
            Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr) || FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the current table-creation mode. The kernel entry takes no input, so a dummy int
        /// is passed by ref with size 0. On failure it returns 0, which looks the same as a mode
        /// value of 0.
        /// </summary>
        public static int LASER_GetTableMode()
        {
            Out_OCK_LASER_GetTableMode outParams = new Out_OCK_LASER_GetTableMode();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetCreateTableMode,ref nUnused, 0,
           ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr) || FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nMode;
        }

        /// <summary>
        /// Sets the focal length used by the kernel. It succeeds only when both the call status and
        /// the returned hr pass.
        /// </summary>
        public static bool LASER_SetFocalLength(int nLength)
        {
            In_OCK_LASER_SetFocalLength  inParams = new In_OCK_LASER_SetFocalLength();
            Out_OCK_LASER_SetFocalLength outParams = new Out_OCK_LASER_SetFocalLength();

            inParams.nFocalLength = nLength;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetFocalLength, ref inParams, 
                Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the focal length and sends no input, using the dummy int with size 0. A failure
        /// returns 0, the same as a stored length of 0.
        /// </summary>
        public static int LASER_GetFocalLength()
        {
            Out_OCK_LASER_GetFocalLength outParams = new Out_OCK_LASER_GetFocalLength();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetFocalLength, ref nUnused, 0, ref outParams,
                Marshal.SizeOf(outParams));
            if (FAILED(hr) ||FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nFocalLength;
        }

        /// <summary>
        /// Sets the desired central length. It reports failure at either status level as false.
        /// </summary>
        public static bool LASER_SetDesiredCentralLength(int nLength)
        {
            In_OCK_LASER_SetDesiredCentralLength inParams = new In_OCK_LASER_SetDesiredCentralLength();
            Out_OCK_LASER_SetDesiredCentralLength outParams = new Out_OCK_LASER_SetDesiredCentralLength();

            inParams.nDesiredCentralLength = nLength;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetDesiredCentralLength, ref inParams, 
                Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the desired central length through the no-input pattern, and returns 0 on failure.
        /// </summary>
        public static int LASER_GetDesiredCentralLength()
        {
            Out_OCK_LASER_GetDesiredLength outParams = new Out_OCK_LASER_GetDesiredLength();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetDesiredCentralLength, ref nUnused, 0, ref outParams,
                Marshal.SizeOf(outParams));
            if (FAILED(hr) || FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nLength;
        }
        
        /// <summary>
        /// Sets the grid count in the kernel. It succeeds only if both statuses pass.
        /// </summary>
        public static bool LASER_SetGridCount(int nCount)
        {
            In_OCK_LASER_SetGridCount inParams = new In_OCK_LASER_SetGridCount();
            Out_OCK_LASER_SetGridCount outParams = new Out_OCK_LASER_SetGridCount();

            inParams.nGridCount = nCount;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetGridCount, ref inParams, 
                Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the grid count and returns 0 on failure, so a 0 result may mean an error.
        /// </summary>
        public static int LASER_GetGridCount()
        {
            Out_OCK_LASER_GetGridCount outParams = new Out_OCK_LASER_GetGridCount();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetGridCount, ref nUnused, 0, ref outParams,
                Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nGridCount;
        }

        /// <summary>
        /// Sends nCount pairs of actual central lengths as one packed unmanaged block. nCount fixes
        /// the block size and how many X and Y entries the JMarshal helper writes into it.
        /// </summary>
        public static bool LASER_SetActualCentralLength(int nCount, int[] ActuralLength_X, int[] ActuralLength_Y)
        {
            int nSize = JMarshal.SizeOfIn_OCK_LASER_SetActualCentralLength(nCount);
            IntPtr inValues = Marshal.AllocHGlobal(nSize);
           if (inValues == IntPtr.Zero)
            {
                return false;
            }
            JMarshal.In_OCK_LASER_SetActualCentralLengthToPtr(nCount, ActuralLength_X, ActuralLength_Y, inValues);
            Out_OCK_LASER_SetActualCentralLength outValues = new Out_OCK_LASER_SetActualCentralLength();
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetActualCentralLength, inValues,nSize, ref outValues, Marshal.SizeOf(outValues));
            // Whichever status fails, the packed buffer is freed before returning, just as on the
            // success path.
            if (FAILED(hr)||FAILED(outValues.hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            Marshal.FreeHGlobal(inValues);
            return true;            
        }

        /// <summary>
        /// Returns the number of stored actual central lengths. Only the KrnlAPI status is checked
        /// here, so nCount is returned whenever the call itself succeeds.
        /// LASER_GetActualCentralLength uses this count to size its buffer.
        /// </summary>
        public static int LASER_GetActualCentralCount()
        {
            Out_OCK_LASER_GetActualCentralCount outParams = new Out_OCK_LASER_GetActualCentralCount();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetActualCentralCount, ref nUnused, 0, ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr))
            {
                return 0;
            }
            return outParams.nCount;
        }

        /// <summary>
        /// Reads all actual central lengths in two steps: first the count, then a buffer of that
        /// size. nCount is written even when the method later returns false, and a count of 0 or
        /// less returns false with no second call.
        /// </summary>
        public static bool LASER_GetActualCentralLength(ref int nCount, ref int[] Actural_X, ref int[] Actural_Y)
        {
            nCount = LASER_GetActualCentralCount();
            if (nCount <= 0)
            {
                return false;
            }
            int nSize = JMarshal.SizeOfIn_OCK_LASER_GetActualCentralLength(nCount);
            IntPtr ptrOut = Marshal.AllocHGlobal(nSize);
            if (ptrOut == IntPtr.Zero)
            {
                return false;
            }
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetActualCentralLength, ref nUnused, 0, ptrOut, nSize);
            if (FAILED(hr))
            {
                Marshal.FreeHGlobal(ptrOut);
                return false;
            }

            // The arrays are replaced with new arrays of exactly nCount entries. With a count of
            // 3, Actural_X and Actural_Y each get 3 elements, whatever arrays the caller passed
            // in.
            Actural_X = new int[nCount];
            Actural_Y = new int[nCount];
            int nSelect = 0;
            // The converter reports the kernel's status through nSelect, and a failure there turns
            // the whole read into false even though the arrays have already been replaced.
            JMarshal.PtrToOut_OCK_LASER_GetActualCentralLength(ptrOut, nCount, ref nSelect, ref Actural_X, ref Actural_Y);
            if (FAILED(nSelect))
            {
                Marshal.FreeHGlobal(ptrOut);
                return false;
            }
            Marshal.FreeHGlobal(ptrOut);
            return true;
        }

        /// <summary>
        /// Sends four barrel factors, a negative and a positive factor for X and for Y, in one
        /// request. The call succeeds only if both statuses pass.
        /// </summary>
        public static bool LASER_SetBarrelFactor(double X_ng, double Y_ng, double X_ps, double Y_ps)
        {
            In_OCK_LASER_SetBarrelFactor inParams = new In_OCK_LASER_SetBarrelFactor();
            Out_OCK_LASER_SetBarrelFactor outParams = new Out_OCK_LASER_SetBarrelFactor();

            inParams.nBarrelFactorX_Ng = X_ng;
            inParams.nBarrelFactorY_Ng = Y_ng;
            inParams.nBarrelFacotrX_Ps = X_ps;
            inParams.nBarrelFactorY_Ps = Y_ps;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetBarrelFactor, ref inParams, 
                Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the four barrel factors. The ref outputs are written only after both statuses
        /// succeed, so on false they keep the caller's values.
        /// </summary>
        public static bool LASER_GetBarrelFactor(ref double X_ng, ref double Y_ng, ref double X_ps, ref double Y_ps)
        {
            Out_OCK_LASER_GetBarrelFactor outParams = new Out_OCK_LASER_GetBarrelFactor();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetBarrelFactor, ref nUnused, 0, ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            X_ng = outParams.BarrelFactorX_Ng;
            X_ps = outParams.BarrelFacotrX_Ps;
            Y_ng = outParams.BarrelFactorY_Ng;
            Y_ps = outParams.BarrelFactorY_Ps;
            return true;
        }

        /// <summary>
        /// Sets the rotation angle and the rotation centre in one request, and returns false if
        /// either status fails.
        /// </summary>
        public static bool LASER_SetRotationInfo(int nAngle, int nCenterX, int nCenterY)
        {
            In_OCK_LASER_SetRotationInfo inParams = new In_OCK_LASER_SetRotationInfo();
            Out_OCK_LASER_SetRotationInfo outParams = new Out_OCK_LASER_SetRotationInfo();

            inParams.nAngle = nAngle;
            inParams.nCenterX = nCenterX;
            inParams.nCenterY = nCenterY;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetRotationInfo, ref inParams,
                Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the rotation angle and centre. On failure the ref arguments are left unchanged.
        /// </summary>
        public static bool LASER_GetRotationInfo(ref int nAngle, ref int nCenterX, ref int nCenterY)
        {
            Out_OCK_LASER_GetRotationInfo outParams = new Out_OCK_LASER_GetRotationInfo();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetRotationInfo, ref nUnused, 0, ref outParams,
                Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            nAngle = outParams.nAngle;
            nCenterX = outParams.nCenterX;
            nCenterY = outParams.nCenterY;
            return true;
        }

        /// <summary>
        /// Stores an X and a Y factor for the geometry adjustment chosen by nSelect. Reading them
        /// back with LASER_GetGeomAdjustParam needs the same selector.
        /// </summary>
        public static bool LASER_SetGeomAdjustParam(int nSelect, int nFactorX, int nFactorY)
        {
            In_OCK_LASER_SetGeomAdjustParam inParams = new In_OCK_LASER_SetGeomAdjustParam();
            Out_OCK_LASER_SetGeomAdjustParam outParams = new Out_OCK_LASER_SetGeomAdjustParam();
            inParams.nSelect = nSelect;
            inParams.nFactorX = nFactorX;
            inParams.nFactorY = nFactorY;

            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetGeomAdjustParam, ref inParams, 
                Marshal.SizeOf(inParams), ref outParams,Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the X and Y factors for selector nSelect. Unlike the other getters it sends an
        /// input struct carrying that selector. The outputs are written only on success.
        /// </summary>
        public static bool LASER_GetGeomAdjustParam(int nSelect, ref int nFactorX, ref int nFactorY)
        {
            In_OCK_LASER_GetGeomAdjustParam inParams = new In_OCK_LASER_GetGeomAdjustParam();
            Out_OCK_LASER_GetGeomAdjustParam outParams = new Out_OCK_LASER_GetGeomAdjustParam();

            inParams.nSelect = nSelect;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetGeomAdjustParam, ref inParams, Marshal.SizeOf(inParams),
                ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            nFactorX = outParams.nFactorX;
            nFactorY = outParams.nFactorY;
            return true;

        }

        /// <summary>
        /// Sends one correction point in a single request: the grid counts, nMaxSize, the position
        /// XPos/YPos and the measured ActualXPos/ActualYPos. It returns false if either status
        /// fails.
        /// </summary>
        public static bool LASER_AdjustSpecifiedPoint(int nXCount, int nYCount, int nMaxSize, int nXPos, int nYPos, int nActualPosX, int nActualPosY)
        {
            In_OCK_LASER_AdjustSpecifiedPoint inParams = new In_OCK_LASER_AdjustSpecifiedPoint();
            Out_OCK_LASER_AdjustSpecifiedPoint outParams = new Out_OCK_LASER_AdjustSpecifiedPoint();

            inParams.nXCount = nXCount;
            inParams.nYCount = nYCount;
            inParams.nMaxSize = nMaxSize;
            inParams.XPos = nXPos;
            inParams.YPos = nYPos;
            inParams.ActualXPos = nActualPosX;
            inParams.ActualYPos = nActualPosY;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_AdjustSpecifiedPoint, ref inParams,
                Marshal.SizeOf(inParams), ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Packs the Z count, the angle limits and the ZPos entries into one unmanaged block sized
        /// from nZCount, sends it, and frees the block on every path after allocation.
        /// </summary>
        public static bool LASER_SetZAxisInfo(int nZCount, int nZAngleMin, int nZAngleMax, int[] ZPos)
        {
            int nSize = JMarshal.SizeOfIn_OCK_LASER_SetZAxisInfo(nZCount);
            IntPtr inValues = Marshal.AllocHGlobal(nSize);
            if (inValues == IntPtr.Zero)
            {
                return false;
            }
            JMarshal.In_OCK_LASER_SetZAxisInfoToPtr(nZCount,nZAngleMin,nZAngleMax,ZPos, inValues);
            Out_OCK_LASER_SetZAxisInfo outValues = new Out_OCK_LASER_SetZAxisInfo();
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetZAxisInfo, inValues,  nSize,
                ref outValues, Marshal.SizeOf(outValues));
            if (FAILED(hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            if (FAILED(outValues.hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            Marshal.FreeHGlobal(inValues);
            return true;
        }

        /// <summary>
        /// Returns the number of Z entries, and 0 on any failure. LASER_GetZAxisInfo uses it to
        /// size its read.
        /// </summary>
        public static int LASER_GetZAxisCount()
        {
            Out_OCK_LASER_GetZAxisCount outParams = new Out_OCK_LASER_GetZAxisCount();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetZAxisCount, ref nUnused, 0, ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nZCount;
        }

        /// <summary>
        /// Reads the Z axis table: first the count, then a buffer sized for that count. nZCount is
        /// written even when the method later fails, and a count of 0 or less returns false.
        /// </summary>
        public static bool LASER_GetZAxisInfo(ref int nZCount, ref int nZAngleMin, ref int nZAngleMax,ref int[] ZPos)
        {
            nZCount = LASER_GetZAxisCount();
            if (nZCount <= 0)
            {
                return false;
            }
            int nSize = JMarshal.SizeOfOut_OCK_LASER_GetZAxisInfo(nZCount);
            IntPtr ptrOut = Marshal.AllocHGlobal(nSize);
            if (ptrOut == IntPtr.Zero)
            {
                return false;
            }
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetZAxisInfo, ref nUnused, 0, ptrOut, nSize);
            if (FAILED(hr))
            {
                Marshal.FreeHGlobal(ptrOut);
                return false;
            }

            // ZPos is replaced with an array of nZCount entries. The angle limits are filled by
            // the converter from the same buffer.
            ZPos = new int[nZCount];
            int nSelect = 0;
            JMarshal.PtrToOut_OCK_LASER_GetZAxisInfo(ptrOut, ref nSelect,nZCount, ref nZAngleMin,
                ref nZAngleMax, ref ZPos);
            // nSelect carries the kernel status that the converter reads from the buffer, and a
            // failure there makes the method return false.
            if (FAILED(nSelect))
            {
                Marshal.FreeHGlobal(ptrOut);
                return false;
            }
            Marshal.FreeHGlobal(ptrOut);
            return true;
        }

        /// <summary>
        /// Packs nLayerCount sets of X/Y scale and X/Y offset into one unmanaged block, sends it,
        /// and frees the block on every return after allocation.
        /// </summary>
        public static bool LASER_SetScaleAndOffset(int nLayerCount, int[] nScaleX, int[] nScaleY, int[] nOffsetX, int[] nOffsetY)
        {
            int nSize = JMarshal.SizeOfIn_OCK_LASER_SetScaleAndOffset(nLayerCount);
            IntPtr inValues = Marshal.AllocHGlobal(nSize);
            if (inValues == IntPtr.Zero)
            {
                return false;
            }
            JMarshal.In_OCK_LASER_SetScaleAndOffsetToPtr(nLayerCount,nScaleX,nScaleY,nOffsetX,nOffsetY, inValues);
            Out_OCK_LASER_SetScaleAndOffset outValues = new Out_OCK_LASER_SetScaleAndOffset();
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_SetScaleAndOffset, inValues, nSize, ref outValues,
                Marshal.SizeOf(outValues));
            if (FAILED(hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            if (FAILED(outValues.hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            Marshal.FreeHGlobal(inValues);
            return true;
        }

        /// <summary>
        /// Returns the layer count that LASER_GetScaleAndOffset uses to size its arrays, and 0 on
        /// any failure.
        /// </summary>
        public static int LASER_GetScaleAndOffsetCount()
        {
            Out_OCK_LASER_GetScaleAndOffsetCount outParams = new Out_OCK_LASER_GetScaleAndOffsetCount();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetZAxisCount, ref nUnused, 0, ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr)||FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nLayerCount;
        }

        /// <summary>
        /// Reads scale and offset per layer: first the count, then one buffer sized for that many
        /// layers. nLayerCount is written before any other step can fail.
        /// </summary>
        public static bool LASER_GetScaleAndOffset(ref int nLayerCount, ref int[] nScaleX, ref int[] nScaleY,
                                                   ref int[] nOffsetX, ref int[] nOffsetY)
        {
            nLayerCount = LASER_GetScaleAndOffsetCount();
            if (nLayerCount <= 0)
            {
                return false;
            }

            int nSize = JMarshal.SizeOfOut_OCK_LASER_GetScaleAndOffset(nLayerCount);
            IntPtr ptrOut = Marshal.AllocHGlobal(nSize);
            if (ptrOut == IntPtr.Zero)
            {
                return false;
            }
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetScaleAndOffset, ref nUnused, 0, ptrOut, nSize);
            if (FAILED(hr))
            {
                Marshal.FreeHGlobal(ptrOut);
                return false;
            }

            // Each of the four arrays is replaced with one of exactly nLayerCount entries. With
            // two layers, each array gets 2 elements.
            nScaleX = new int[nLayerCount];
            nScaleY = new int[nLayerCount];
            nOffsetX = new int[nLayerCount];
            nOffsetY = new int[nLayerCount];
            int nSelect = 0;
            // The converter returns the kernel status through nSelect, and that status decides the
            // result after the arrays have been replaced.
            JMarshal.PtrToOut_OCK_LASER_GetScaleAndOffset(ptrOut, ref nSelect, nLayerCount, 
                ref nScaleX, ref nScaleY, ref nOffsetX, ref nOffsetY);
            if (FAILED(nSelect))
            {
                Marshal.FreeHGlobal(ptrOut);
                return false;
            }
            Marshal.FreeHGlobal(ptrOut);
            return true;
        }

        /// <summary>
        /// Sends nSize bytes of DCT parameter data. JMarshal computes a larger packed size from
        /// nSize, writes the count and data into that block, and the whole block goes to the
        /// kernel.
        /// </summary>
        public static bool LASER_PutDCTParam(int nSize, byte[] data)
        {
            int nAllocSize = JMarshal.SizeOfLASER_PutDCTParam(nSize);
            IntPtr inValues = Marshal.AllocHGlobal(nAllocSize);
            if (inValues == IntPtr.Zero)
            {
                return false;
            }
            JMarshal.In_OCK_LASER_GetDCTParamToPtr(nSize, data,inValues);
            Out_OCK_LASER_PutDCTParam outValues = new Out_OCK_LASER_PutDCTParam();
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_PutDCTParam, inValues, nAllocSize, 
                ref outValues, Marshal.SizeOf(outValues));
            if (FAILED(hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            if (FAILED(outValues.hr))
            {
                Marshal.FreeHGlobal(inValues);
                return false;
            }
            Marshal.FreeHGlobal(inValues);
            return true;
        }

        /// <summary>
        /// Returns the amount of DCT parameter data the kernel holds, as nSize, and 0 on any
        /// failure.
        /// </summary>
        public static int LASER_GetDCTParamCount()
        {
            Out_OCK_LASER_GetDCTParamCount outParams = new Out_OCK_LASER_GetDCTParamCount();
            int nUnused = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.LASER_GetDCTParamCount, ref nUnused, 0, ref outParams, Marshal.SizeOf(outParams));
            if (FAILED(hr) || FAILED(outParams.hr))
            {
                return 0;
            }
            return outParams.nSize;
        }
    }
}
