/*
 * Provides one shared Rot object through which the program reads monitor data, serial-servo
 * parameters, tuning state and an indexed parameter zone for rotary axes, each member forwarding
 * to a static CKrnlAPI function. The instance is created on the first read of API, and its
 * constructor asks the kernel once for the maximum rotary-axis count, which NumOfRotAxis then
 * returns without asking again. Serial-parameter methods take a zero-based nRotID and pass nRotID
 * + 1 with AxisType.ROT, while tuning methods pass nRotID unchanged. Param exposes a nested
 * TRotParameterZone whose indexer reads and writes single parameter values.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using Calleno.OpenCNC;
using SerialServoEnum = Calleno.OpenCNC.SerialServoEnum;
using SerialServoStruct = Calleno.OpenCNC.SerialServoStruct;

namespace Calleno.KrnlAPI
{
    public class Rot
    {
        #region Member

        /// <summary>
        /// Set once in the constructor and never refreshed, so a later change on the kernel side is
        /// not seen here.
        /// </summary>
        private int MAX_NumOfRotAxis;
        private TRotParameterZone m_RotParameter = new TRotParameterZone();
        /// <summary>
        /// Holds the single instance; it stays null until API is first read.
        /// </summary>
        private static Rot m_Rot;

        #endregion


        #region Property

        /// <summary>
        /// The first read creates the instance and every later read returns the same object.
        /// </summary>
        public static Rot API
        {
            get
            {
                if (m_Rot == null)
                {
                    m_Rot = new Rot();
                }
                return m_Rot;
            }
        }

        public int NumOfRotAxis
        {
            get
            {
                return MAX_NumOfRotAxis;
            }
        }

        public TRotParameterZone Param
        {
            get { return m_RotParameter; }
        }
        

        #endregion


        #region Constructor & Destructor

         /// <summary>
         /// Without an access modifier this constructor is private, so outside code reaches Rot
         /// only through API.
         /// </summary>
         Rot()
        {
            
            MAX_NumOfRotAxis = CKrnlAPI.Rot_GetNumOfMaxAxis();
            
        }

        #endregion


        #region Method

        #region Monitor

        public TRotMonitor GetMonitorData(int nID)
        {
            TRotMonitor monitor = new TRotMonitor();
            // The call's result is ignored; the returned monitor holds whatever the call left in
            // it, starting from a newly constructed TRotMonitor.
            CKrnlAPI.Rot_GetMonitorData(nID, ref monitor);
            return monitor;
        }

        #endregion


        #region Serial Param

         /// <summary>
        /// Serial Param is ready to ready to read/write
        /// </summary>
        public bool isSerialParamReady 
        {
            get
            {
                return CKrnlAPI.SerialParam_IsReady(SerialServoEnum.AxisType.ROT);
            }
        }

        /// <summary>
        /// get capacity of rot
        /// </summary>
        /// <param name="nRotID">MUST Start from 0</param>
        public int SerialParamGetCapacity(int nRotID)
        {
            // Converts the zero-based ID to the kernel's numbering: nRotID 0 is sent as 1, nRotID
            // 2 as 3.
            return CKrnlAPI.SerialParam_GetCapacity(SerialServoEnum.AxisType.ROT, nRotID + 1);
        }


        public SerialServoEnum.EParamStatus SerialParamGetValue(int nRotID, int nParamNo, ref int nValue)
        {
            // The kernel's int result is cast to EParamStatus; a value with no named member passes
            // through unchanged.
            return (SerialServoEnum.EParamStatus) CKrnlAPI.SerialParam_GetValue(SerialServoEnum.AxisType.ROT, nRotID + 1, nParamNo, ref nValue);
        }


        public SerialServoEnum.EParamStatus SerialParamPutValue(int nRotID, int nParamNo, int nValue)
        {
            return (SerialServoEnum.EParamStatus) CKrnlAPI.SerialParam_PutValue(SerialServoEnum.AxisType.ROT, nRotID + 1, nParamNo, nValue);
        }

        public SerialServoEnum.EParamStatus SerialParamRestoreValue(int nRotID, int nParamNo, int nValue)
        {
            return (SerialServoEnum.EParamStatus) CKrnlAPI.SerialParam_RestoreValue(SerialServoEnum.AxisType.ROT, nRotID + 1, nParamNo, nValue);
        }


        /// <summary>
        /// Gettting Status of Param in Indexer
        /// </summary>
        /// <param name="nRotID">MUST Start from 0</param>
        public int SerialParamGetStatus(int nRotID, int nParamNo)
        {
            return  CKrnlAPI.SerialParam_GetStatus(SerialServoEnum.AxisType.ROT, nRotID + 1, nParamNo);
        }


        /// <summary>
        /// Get Type Of Ch when T6 is on
        /// </summary>
        public int[] GetTypeOfChArray()
        {
            return CKrnlAPI.Rot_GetTypeOfChArray();
        }


        public SerialServoEnum.EParamStatus SerialParamDump(int nRotID, int nLength, ref List<SerialServoStruct.TSerialParamSpec> SerialParamSpec, ref int nHexFormat)
        {
            // SerialParamSpec goes by ref, so the kernel side may replace the caller's list as
            // well as filling it.
            return (SerialServoEnum.EParamStatus)CKrnlAPI.SerialParam_Dump(SerialServoEnum.AxisType.ROT, nRotID + 1, nLength, ref SerialParamSpec, ref nHexFormat);
        }


        /// <summary>
        /// Param Reset
        /// </summary>
        /// <param name="nRotID">MUST Start from 0</param>
        public void SerialParamReset(int nRotID)
        {
            CKrnlAPI.SerialParam_Reset(SerialServoEnum.AxisType.ROT, nRotID + 1);
        }


        public SerialServoEnum.EParamResetStatus SerialParamGetResetStatus(int nRotID)
        {
            // Unlike the other serial-param getters, this one returns the enum directly with no
            // cast.
            return CKrnlAPI.SerialParam_GetResetStatus(SerialServoEnum.AxisType.ROT, nRotID + 1);
        }


        public SerialServoEnum.EParamStatus SerialParamReloadValue(int nRotID, int nParamNo)
        {
            return (SerialServoEnum.EParamStatus)CKrnlAPI.SerialParam_ReloadValue(SerialServoEnum.AxisType.ROT, nRotID + 1, nParamNo);
        }

        public bool isSupportParamReset(int nRotID)
        {
            return CKrnlAPI.SerialParam_IsSupportParamReset(SerialServoEnum.AxisType.ROT, nRotID + 1);
        }

        /// <summary>
        /// when tool can save param flash, this API should be called.
        /// </summary>
        public bool SerialParamIsNeedSave(int nRotID)
        {
            return CKrnlAPI.SerialParam_IsNeedSave(SerialServoEnum.AxisType.ROT, nRotID + 1);
        }


        #endregion


        #region Tuning

        /// <summary>
        /// rot has a tuning function or not
        /// </summary>
        public bool TuningIsSupport(int nRotID)
        {
            // Tuning calls forward nRotID without the + 1 that the serial-param methods apply, so
            // the same number addresses different axes in the two groups.
            return CKrnlAPI.Rot_TuningIsSupport(nRotID);
        }

        public bool TuningGetDefault(int nRotID, ref int nTuningMode, ref int nMachineType)
        {
            return CKrnlAPI.Rot_TuningGetDefault(nRotID, ref nTuningMode, ref nMachineType);
        }

        public bool TuningSetData(int nRotID, int nTuningMode, int nMachineType)
        {
            return CKrnlAPI.Rot_TuningSetData(nRotID, nTuningMode, nMachineType);
        }

        public bool TuningStart(int nRotID)
        {
            return CKrnlAPI.Rot_TuningStart(nRotID);
        }

        public bool TuningStop(int nRotID)
        {
            return CKrnlAPI.Rot_TuningStop(nRotID);
        }

        public SerialServoEnum.ETuningStatus TuningGetStatus(int nRotID, ref int nResult)
        {
            // The int status is cast to ETuningStatus, and nResult carries the extra result value
            // alongside it.
            return (SerialServoEnum.ETuningStatus) CKrnlAPI.Rot_TuningGetStatus(nRotID, ref nResult);
        }

        public bool TuningSetWatchMode(int nRotID, int isServoOn)
        {
            return CKrnlAPI.Rot_TuningSetWatchMode(nRotID, isServoOn);
        }

        #endregion

        #endregion

        #region Class TRotParameterZone

        /// <summary>
        /// Its constructor is internal, so only this assembly creates zones; Rot holds one in
        /// m_RotParameter.
        /// </summary>
        public class TRotParameterZone
        {
            internal TRotParameterZone()
            {

            }

            /// <summary>
            /// get schema of parameter
            /// </summary>
            public TParamSpec[] GetSchema()
            {
                return CKrnlAPI.Rot_ParamDump();
            }

            /// <summary>
            /// Reads and writes one parameter by index. The getter ignores the call's result and
            /// returns nValue, which stays 0 if the call does not write it; the setter discards the
            /// call's result as well.
            /// </summary>
            public int this[int index]
            {
                get
                {
                    int nValue = 0;
                    CKrnlAPI.Rot_ParamGetValue(index, ref nValue);
                    return nValue;
                }
                set
                {
                    CKrnlAPI.Rot_ParamPutValue(index, value);
                }
            }
        }

        #endregion


    }
}
