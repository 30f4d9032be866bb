using System;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// 雷射機台用API
    /// </summary>
    public class LaserAPI
    {
        /// <summary>
        /// 變焦校正使用的校正形式種類
        /// </summary>
        public enum CorrectionTableType
        {
            /// <summary>
            /// These numbers are cast to int and sent to the kernel, and GetTableMode casts the
            /// kernel's int back, so the values must not change.
            /// </summary>
            None = 0,
            Theoretical = 1,
            Ratio = 2,
            Grid = 3,
        }

        /// <summary>
        /// DCT個人模式或產品模式
        /// </summary>
        public enum DCTType
        {
            /// <summary>
            /// No explicit values, so ProductSetting is 0 and UserSetting is 1. Inserting or
            /// reordering members changes the code sent by SaveDCTData and ClearDCTData.
            /// </summary>
            ProductSetting,
            UserSetting,
        }

        public enum LaserStatus
        {
            /// <summary>
            /// Explicit values, including -1 for Init. Keep them if they are compared with raw
            /// kernel numbers.
            /// </summary>
            ELSTATE_Init = -1,
            ELSTATE_NotReady = 0,
            ELSTATE_Ready = 1,
            ELSTATE_Running = 2,
            ELSTATE_Manual = 3,
            ELSTATE_Preload = 4,
            ELSTATE_Printer = 5,
        }

        /// <summary>
        /// 重新讀取資料形變資料表
        /// </summary>
        /// <returns></returns>
        public static bool ReloadDistortionTable()
        {
            return CKrnlAPI.ReloadDistortionTable();
        }

        /// <summary>
        /// 歸零
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <returns></returns>
        public static bool SetMirrorHomePosition(int nAxisID)
        {
            return CKrnlAPI.SetHomePosition(nAxisID);
        }

        /// <summary>
        /// 執行Block
        /// </summary>
        /// <param name="EnergyNode"></param>
        /// <returns></returns>
        public static bool ExecuteBlock(LaserStruct.TEnergyNode EnergyNode)
        {
            return CKrnlAPI.ExecuteBlock(EnergyNode);
        }

        /// <summary>
        /// Laser Buffer是否爆掉
        /// </summary>
        /// <returns></returns>
        public static int isBufferFull()
        {
            return CKrnlAPI.isBufferFull();
        }

        /// <summary>
        /// Print Buffer剩餘空間
        /// </summary>
        /// <returns></returns>
        public static int LASER_QueryLaserFreeBufferSize()
        {
            return CKrnlAPI.LASER_QueryLaserFreeBufferSize();
        }

        /// <summary>
        /// 列印
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nDataSize"></param>
        /// <returns></returns>
        public static bool LASER_PutPrintData(byte[] data, int nDataSize)
        {
            // nDataSize is forwarded as given and is not compared with data.Length here.
            return CKrnlAPI.LASER_PutPrintData(data, nDataSize);
        }

        /// <summary>
        /// 輸入機械座標，獲得加工時的座標
        /// </summary>
        /// <param name="xPos"></param>
        /// <param name="yPos"></param>
        /// <param name="zPos"></param>
        /// <returns></returns>
        public static double[] DoInverseTransform(double xPos, double yPos, double zPos)
        {
            // Values pass through unscaled, unlike the millimetre setters below that multiply by
            // 1000.
            return CKrnlAPI.DoInverseTransform(xPos, yPos, zPos);
        }

        /// <summary>
        /// 控制變位鏡的控制參數
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <param name="nNo"></param>
        /// <param name="nNewVal"></param>
        /// <returns></returns>
        public static bool GAxisParamPutValue(int nAxisID, int nNo, int nNewVal)
        {
            return CKrnlAPI.LASER_GAxisParamPutValue(nAxisID, nNo, nNewVal);
        }

        /// <summary>
        /// 獲取變位鏡的控制參數
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <param name="nNo"></param>
        /// <returns></returns>
        public static long GAxisParamGetValue(int nAxisID, int nNo)
        {
            return CKrnlAPI.LASER_GAxisParamGetValue(nAxisID, nNo);
        }

        /// <summary>
        /// 獲取變位鏡參數數量
        /// </summary>
        /// <returns></returns>
        public static int GAxisParamGetCapacity(int nAxisID)
        {
            return CKrnlAPI.LASER_GAxisParamGetCapacity(nAxisID);
        }

        /// <summary>
        /// 取得Gaxis參數大小
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <param name="nLength"></param>
        /// <returns></returns>
        public TParamSpec[] GetGaxisSchema(int nAxisID, int nLength)
        {
            // Instance method, unlike the rest of this class, so it needs a LaserAPI object.
            return CKrnlAPI.LASER_GAxisParamDump(nAxisID, nLength);
        }

        /// <summary>
        /// 讀變位鏡參數
        /// </summary>
        /// <param name="szfilename"></param>
        /// <returns></returns>
        public static bool GAxisParamImport(int nAxisID, string szfilename)
        {
            return CKrnlAPI.LASER_GAxisParamImport(nAxisID, szfilename);
        }

        /// <summary>
        /// 存Krnl Ram上的變位鏡參數，並存至檔案
        /// </summary>
        /// <param name="szfilename"></param>
        /// <returns></returns>
        public static bool GAxisParamExport(int nAxisID, string szfilename)
        {
            return CKrnlAPI.LASER_GAxisParamExport(nAxisID, szfilename);
        }

        /// <summary>
        /// 控制參數
        /// </summary>
        /// <param name="nNo"></param>
        /// <param name="nNewVal"></param>
        /// <returns></returns>
        public static bool ParamPutValue(int nNo, int nNewVal)
        {
            return CKrnlAPI.LASER_ParamPutValue(nNo, nNewVal);
        }

        /// <summary>
        /// 獲取控制參數
        /// </summary>
        /// <param name="nNo"></param>
        /// <returns></returns>
        public static long ParamGetValue(int nNo)
        {
            return CKrnlAPI.LASER_ParamGetValue(nNo);
        }

        /// <summary>
        /// 獲取參數數量
        /// </summary>
        /// <returns></returns>
        public static int ParamGetCapacity()
        {
            return CKrnlAPI.LASER_ParamGetCapacity();
        }

        /// <summary>
        /// 取得普通軸參數大小
        /// </summary>
        /// <returns></returns>
        public TParamSpec[] GetSchema(int nLength)
        {
            // Instance method, so it needs a LaserAPI object like GetGaxisSchema.
            return CKrnlAPI.LASER_ParamDump(nLength);
        }

        /// <summary>
        /// 讀參數
        /// </summary>
        /// <param name="szfilename"></param>
        /// <returns></returns>
        public static bool ParamImport(string szfilename)
        {
            return CKrnlAPI.LASER_ParamImport(szfilename);
        }

        /// <summary>
        /// 儲存Krnl Ram上的參數，並存至檔案
        /// </summary>
        /// <param name="szfilename"></param>
        /// <returns></returns>
        public static bool ParamExport(string szfilename)
        {
            return CKrnlAPI.LASER_ParamExport(szfilename);
        }

        /// <summary>
        /// 改變變位鏡伺服狀態
        /// </summary>
        /// <param name="bServoOn"></param>
        public static void ChangeServoOnState(bool bServoOn)
        {
            CKrnlAPI.LASER_ChangeServoOnState(bServoOn);
        }

        /// <summary>
        /// 取得Galvo伺服開關狀態
        /// </summary>
        /// <returns></returns>
        public static bool GetServoOnState()
        {
            return CKrnlAPI.LASER_GetServoOnState();
        }

        /// <summary>
        /// Galvo設定原始位置
        /// </summary>
        public static void GalvoHomeSetting()
        {
            CKrnlAPI.LASER_GalvoHomeSetting();
        }

        /// <summary>
        /// 取得控制器Galvo參數
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <param name="nNo"></param>
        /// <param name="nValue"></param>
        /// <returns></returns>
        public static bool GalvoParamGetValue(int nAxisID, int nNo, ref int nValue)
        {
            return CKrnlAPI.LASER_GalvoParamGetValue(nAxisID, nNo, ref nValue);
        }

        /// <summary>
        /// 設定Galvo參數
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <param name="nNo"></param>
        /// <param name="nValue"></param>
        /// <returns></returns>
        public static bool GalvoParamPutValue(int nAxisID, int nNo, int nValue)
        {
            return CKrnlAPI.LASER_GalvoParamPutValue(nAxisID, nNo, nValue);
        }

        /// <summary>
        /// 變位鏡閉迴路調整
        /// </summary>
        /// <param name="nAxisID"></param>
        /// <param name="nAmplitudeLevel"></param>
        /// <param name="nOvershoot"></param>
        /// <param name="nSettleTime"></param>
        /// <returns></returns>
        public static bool StepResponseAnalyze(int nAxisID, int nAmplitudeLevel, ref int nOvershoot, ref int nSettleTime)
        {
            return CKrnlAPI.LASER_StepResponseAnalyze(nAxisID, nAmplitudeLevel, ref nOvershoot, ref nSettleTime); 
        }

        /// <summary>
        /// 設定變焦的形式
        /// </summary>
        /// <param name="type"></param>
        public static void SetCreateTableMode(CorrectionTableType type)
        {
            // Sent as the enum's int value: None 0, Theoretical 1, Ratio 2, Grid 3.
            CKrnlAPI.LASER_SetCreateTableMode((int)type);
        }

        /// <summary>
        /// 獲得變焦的形式
        /// </summary>
        /// <returns></returns>
        public static CorrectionTableType GetTableMode()
        {
            // No range check. An int outside 0..3 becomes an enum value with no name instead of
            // throwing.
            return (CorrectionTableType)CKrnlAPI.LASER_GetTableMode();
        }

        /// <summary>
        /// 設定遠心鏡焦距 公厘
        /// </summary>
        /// <param name="Length"></param>
        public static void SetFocalLength(double Length)
        {
            // Millimetres are sent as integer thousandths of a millimetre. Example: 163.5 becomes
            // 163500. Convert.ToInt32 rounds halves to the even neighbour and throws
            // OverflowException beyond Int32, which is about ±2147483.647 mm.
            Int32 temp = Convert.ToInt32(Length * 1000);
            CKrnlAPI.LASER_SetFocalLength(temp);
        }

        /// <summary>
        /// 讀取遠心鏡焦距 公厘
        /// </summary>
        /// <returns></returns>
        public static double GetFocalLength()
        {
            int nvalue = CKrnlAPI.LASER_GetFocalLength();
            // Reverses the ×1000 scaling. Example: 163500 returns 163.5.
            double dValue = nvalue / (double)1000;
            return dValue;
        }

        /// <summary>
        /// 設定變焦校正後的加工平面位置 公厘
        /// </summary>
        /// <param name="Length"></param>
        public static void SetDesiredCentralLength(double Length)
        {
            // Same ×1000 rounding and overflow rule as SetFocalLength. Example: 20.25 becomes
            // 20250.
            Int32 temp = Convert.ToInt32(Length * 1000);
            CKrnlAPI.LASER_SetDesiredCentralLength(temp);
        }

        /// <summary>
        /// 讀取變焦校正後的加工平面位置 公厘
        /// </summary>
        /// <returns></returns>
        public static double GetDesiredCentralLength()
        {
            int nvalue = CKrnlAPI.LASER_GetDesiredCentralLength();
            // Example: 20250 returns 20.25.
            double dValue = nvalue / (double)1000;
            return dValue;
        }

        /// <summary>
        /// 設置網格校正的網格數量
        /// </summary>
        /// <param name="nCount"></param>
        public static void SetGridCount(Int32 nCount)
        {
            CKrnlAPI.LASER_SetGridCount((int)nCount);
        }

        /// <summary>
        /// 得到網格校正的網格數量
        /// </summary>
        /// <returns></returns>
        public static Int32 GetGridCount()
        {
            return CKrnlAPI.LASER_GetGridCount();
        }

        /// <summary>
        /// 設定網格校正的加工平面高度 公厘
        /// </summary>
        /// <param name="nCount"></param>
        /// <param name="ActuralLength_X"></param>
        /// <param name="ActuralLength_Y"></param>
        public static void SetActualCentralLength(int nCount, double[] ActuralLength_X, double[] ActuralLength_Y)
        {
            // nCount sets the array size and the loop count. Both input arrays need at least
            // nCount entries or IndexOutOfRangeException is thrown. A negative nCount throws on
            // allocation, and 0 sends empty arrays.
            int[] tempX = new int[nCount];
            int[] tempY = new int[nCount];
            for (int i = 0; i < nCount; i++)
            {
                // Each entry is scaled ×1000 and rounded. Example: 0.125 becomes 125.
                tempX[i] = Convert.ToInt32(ActuralLength_X[i] * 1000);
                tempY[i] = Convert.ToInt32(ActuralLength_Y[i] * 1000);
            }
            CKrnlAPI.LASER_SetActualCentralLength(nCount, tempX, tempY);
        }

        /// <summary>
        /// 讀取網格校正的加工平面高度 公厘
        /// </summary>
        /// <param name="nCount"></param>
        /// <param name="ActuralLength_X"></param>
        /// <param name="ActuralLength_Y"></param>
        /// <returns></returns>
        public static bool GetActualCentralLength(ref int nCount, ref double[] ActuralLength_X, ref double[] ActuralLength_Y)
        {
            // One-element placeholders. The loop below reads nCount entries from them, so the call
            // must leave arrays at least that long, or the loop throws.
            int[] tempX = new int[1];
            int[] tempY = new int[1];
            bool ret = CKrnlAPI.LASER_GetActualCentralLength(ref nCount, ref tempX, ref tempY);
            // The output arrays are rebuilt from nCount even when ret is false.
            ActuralLength_X = new double[nCount];
            ActuralLength_Y = new double[nCount];
            for (int i = 0; i < nCount; i++)
            {
                ActuralLength_X[i] = tempX[i] / (double)1000;
                ActuralLength_Y[i] = tempY[i] / (double)1000;
            }
            return ret;
        }

        /// <summary>
        /// 設定四周形變量 國際單位(公尺)
        /// </summary>
        /// <param name="X_ng"></param>
        /// <param name="Y_ng"></param>
        /// <param name="X_ps"></param>
        /// <param name="Y_ps"></param>
        public static void SetBarrelFactor(double X_ng, double Y_ng, double X_ps, double Y_ps)
        {
            // Passed as given with no ×1000 scaling, unlike the other setters here.
            CKrnlAPI.LASER_SetBarrelFactor(X_ng, Y_ng, X_ps, Y_ps);
        }

        /// <summary>
        /// 取得四周形變量
        /// </summary>
        /// <param name="X_ng"></param>
        /// <param name="Y_ng"></param>
        /// <param name="X_ps"></param>
        /// <param name="Y_ps"></param>
        /// <returns></returns>
        public static bool GetBarrelFactor(ref double X_ng, ref double Y_ng, ref double X_ps, ref double Y_ps)
        {
            return CKrnlAPI.LASER_GetBarrelFactor(ref X_ng, ref Y_ng, ref X_ps, ref Y_ps);
        }

        /// <summary>
        /// 設定Laser旋轉角度與中心點 角度 公厘
        /// </summary>
        /// <param name="Angle"></param>
        /// <param name="CenterX"></param>
        /// <param name="CenterY"></param>
        public static void SetRotationInfo(double Angle, double CenterX, double CenterY)
        {
            // The angle uses ×1,000,000 but the centre uses ×1000, so the limit is about ±2147.48
            // for the angle. Example: 1.5 becomes 1500000, and centre 12.3 becomes 12300.
            Int32 temp_Angle = Convert.ToInt32(Angle * 1000000);
            Int32 temp_CenterX = Convert.ToInt32(CenterX * 1000);
            Int32 temp_CenterY = Convert.ToInt32(CenterY * 1000);
            CKrnlAPI.LASER_SetRotationInfo(temp_Angle, temp_CenterX, temp_CenterY);
        }

        /// <summary>
        /// 得到Laser旋轉角度與中心點
        /// </summary>
        /// <param name="Angle"></param>
        /// <param name="CenterX"></param>
        /// <param name="CenterY"></param>
        /// <returns></returns>
        public static bool GetRotationInfo(ref double Angle, ref double CenterX, ref double CenterY)
        {
            int temp_Angle = 0;
            int temp_CenterX = 0;
            int temp_CenterY = 0;
            bool ret = CKrnlAPI.LASER_GetRotationInfo(ref temp_Angle, ref temp_CenterX, ref temp_CenterY);
            // Must mirror the scales used in SetRotationInfo. Example: 1500000 reads back as 1.5.
            Angle = temp_Angle / 1000000.0;
            CenterX = temp_CenterX / 1000.0;
            CenterY = temp_CenterY / 1000.0;
            return ret;
        }

        /// <summary>
        /// 設定Laser尺寸調整參數 公厘
        /// </summary>
        /// <param name="nSelect"></param>
        /// <param name="FactorX"></param>
        /// <param name="FactorY"></param>
        public static void SetGeomAdjustParam(int nSelect, double FactorX, double FactorY)
        {
            // Example: a factor of 1.002 becomes 1002. Differences under 0.0005 are lost to
            // rounding.
            Int32 tempX = Convert.ToInt32(FactorX * 1000);
            Int32 tempY = Convert.ToInt32(FactorY * 1000);
            CKrnlAPI.LASER_SetGeomAdjustParam(nSelect, tempX, tempY);
        }

        /// <summary>
        /// 取得Laser尺寸調整參數 公厘
        /// </summary>
        /// <param name="nSelect"></param>
        /// <param name="FactorX"></param>
        /// <param name="FactorY"></param>
        /// <returns></returns>
        public static bool GetGeomAdjustParam(int nSelect, ref double FactorX, ref double FactorY)
        {
            int tempX = 0;
            int tempY = 0;
            bool ret = CKrnlAPI.LASER_GetGeomAdjustParam(nSelect, ref tempX, ref tempY);
            // Example: 1002 reads back as 1.002.
            FactorX = tempX / (double)1000;
            FactorY = tempY / (double)1000;
            return ret;
        }

        /// <summary>
        /// 調整Laser靜態誤差 單位：公厘
        /// </summary>
        /// <param name="nXCount"></param>
        /// <param name="nYCount"></param>
        /// <param name="nMaxSize"></param>
        /// <param name="XPos"></param>
        /// <param name="YPos"></param>
        /// <param name="ActualPosX"></param>
        /// <param name="ActualPosY"></param>
        public static void AdjustSpecifiedPoint(int nXCount, int nYCount, int nMaxSize, double XPos, double YPos, double ActualPosX, double ActualPosY)
        {
            // Only the four positions are scaled ×1000. nXCount, nYCount and nMaxSize go through
            // unchanged.
            Int32 tempXPos = Convert.ToInt32(XPos * 1000);
            Int32 tempYPos = Convert.ToInt32(YPos * 1000);
            Int32 tempActualPosX = Convert.ToInt32(ActualPosX * 1000);
            Int32 tempActualPosY = Convert.ToInt32(ActualPosY * 1000);
            CKrnlAPI.LASER_AdjustSpecifiedPoint(nXCount, nYCount, nMaxSize, tempXPos, tempYPos, tempActualPosX, tempActualPosY);
        }

        /// <summary>
        /// 設定Laser Z角度最大最小值與各軸位置 單位：公厘
        /// </summary>
        /// <param name="nZCount"></param>
        /// <param name="ZAngleMin"></param>
        /// <param name="ZAngleMax"></param>
        /// <param name="ZPos"></param>
        public static void SetZAxisInfo(int nZCount, double ZAngleMin, double ZAngleMax, double[] ZPos)
        {
            int[] tempZPos = new int[nZCount];
            // The Z angles use ×1000, not the ×1,000,000 used for the rotation angle.
            Int32 tempZAngleMin = Convert.ToInt32(ZAngleMin * 1000);
            Int32 tempZAngleMax = Convert.ToInt32(ZAngleMax * 1000);
            // ZPos needs at least nZCount entries. A negative nZCount throws on allocation.
            for (int i = 0; i < nZCount; i++)
            {
                tempZPos[i] = Convert.ToInt32(ZPos[i] * 1000);
            }
            CKrnlAPI.LASER_SetZAxisInfo(nZCount, tempZAngleMin, tempZAngleMax, tempZPos);
        }

        /// <summary>
        /// 取得Laser Z角度最大最小值與各軸位置 單位：公厘
        /// </summary>
        /// <param name="nZCount"></param>
        /// <param name="ZAngleMin"></param>
        /// <param name="ZAngleMax"></param>
        /// <param name="ZPos"></param>
        /// <returns></returns>
        public static bool GetZAxisInfo(ref int nZCount, ref double ZAngleMin, ref double ZAngleMax, ref double[] ZPos)
        {
            // One-element placeholder. The loop reads nZCount entries from whatever array the call
            // leaves here.
            int[] tempZPos = new int[1];
            int tempZAngleMin = 0;
            int tempZAngleMax = 0;
            bool ret = CKrnlAPI.LASER_GetZAxisInfo(ref nZCount, ref tempZAngleMin, ref tempZAngleMax, ref tempZPos);
            // On failure ZAngleMin, ZAngleMax and ZPos keep the caller's values, though nZCount
            // was already passed by ref.
            if (ret == false) return false;
            ZAngleMin = tempZAngleMin / (double)1000;
            ZAngleMax = tempZAngleMax / (double)1000;
            ZPos = new double[nZCount];
            for (int i = 0; i < nZCount; i++)
            {
                ZPos[i] = tempZPos[i] / (double)1000;
            }
            return true;
        }

        /// <summary>
        /// 設定Scale Offset 的值
        /// </summary>
        /// <param name="nLayerCount"></param>
        /// <param name="ScaleX"></param>
        /// <param name="ScaleY"></param>
        /// <param name="OffsetX"></param>
        /// <param name="OffsetY"></param>
        public static void SetScaleAndOffset(int nLayerCount, double[] ScaleX, double[] ScaleY, double[] OffsetX, double[] OffsetY)
        {
            // All four arrays need at least nLayerCount entries.
            int[] tempScaleX = new int[nLayerCount];
            int[] tempScaleY = new int[nLayerCount];
            int[] tempOffsetX = new int[nLayerCount];
            int[] tempOffsetY = new int[nLayerCount];

            for (int i = 0; i < nLayerCount; i++)
            {
                // A scale of 1.0 is sent as 1000, and an offset of -0.5 is sent as -500.
                tempScaleX[i] = Convert.ToInt32(ScaleX[i] * 1000);
                tempScaleY[i] = Convert.ToInt32(ScaleY[i] * 1000);
                tempOffsetX[i] = Convert.ToInt32(OffsetX[i] * 1000);
                tempOffsetY[i] = Convert.ToInt32(OffsetY[i] * 1000);
            }
            CKrnlAPI.LASER_SetScaleAndOffset(nLayerCount, tempScaleX, tempScaleY, tempOffsetX, tempOffsetY);
        }

        /// <summary>
        /// 讀取Scale Offset 的值
        /// </summary>
        /// <param name="nLayerCount"></param>
        /// <param name="ScaleX"></param>
        /// <param name="ScaleY"></param>
        /// <param name="OffsetX"></param>
        /// <param name="OffsetY"></param>
        /// <returns></returns>
        public static bool GetScaleAndOffset(ref int nLayerCount, ref double[] ScaleX, ref double[] ScaleY, ref double[] OffsetX, ref double[] OffsetY)
        {
            // One-element placeholders. The loop reads nLayerCount entries from the arrays the
            // call leaves here.
            int[] tempScaleX = new int[1];
            int[] tempScaleY = new int[1];
            int[] tempOffsetX = new int[1];
            int[] tempOffsetY = new int[1];
            bool ret = CKrnlAPI.LASER_GetScaleAndOffset(ref nLayerCount, ref tempScaleX, ref tempScaleY, ref tempOffsetX, ref tempOffsetY);

            // The output arrays are rebuilt even when ret is false.
            ScaleX = new double[nLayerCount];
            ScaleY = new double[nLayerCount];
            OffsetX = new double[nLayerCount];
            OffsetY = new double[nLayerCount];
            for (int i = 0; i < nLayerCount; i++)
            {
                ScaleX[i] = tempScaleX[i] / (double)1000;
                ScaleY[i] = tempScaleY[i] / (double)1000;
                OffsetX[i] = tempOffsetX[i] / (double)1000;
                OffsetY[i] = tempOffsetY[i] / (double)1000;
            }

            return ret;
        }

        /// <summary>
        /// 設置DCT參數
        /// </summary>
        /// <param name="nSize"></param>
        /// <param name="data"></param>
        public static void PutDCTParam(int nSize, byte[] data)
        {
            // The bytes and nSize go to the kernel unchanged. No length check against data happens
            // here.
            CKrnlAPI.LASER_PutDCTParam(nSize, data);
        }

        /// <summary>
        /// 獲取DCT參數
        /// </summary>
        /// <param name="nSize"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool GetDCTParam(ref int nSize, ref byte[] data)
        {
            return CKrnlAPI.LASER_GetDCTParam(ref nSize, ref data);
        }

        /// <summary>
        /// 執行DCT參數儲存
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool SaveDCTData(DCTType type)
        {
            return CKrnlAPI.LASER_SaveDCTData((int)type);
        }

        /// <summary>
        ///  執行DCT參數清除
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool ClearDCTData(DCTType type)
        {
            return CKrnlAPI.LASER_ClearDCTData((int)type);
        }
      
        /// <summary>
        /// 設定User位移鏡的Stroke限制
        /// </summary>
        /// <param name="nDirection"></param>
        /// <param name="Min"></param>
        /// <param name="Max"></param>
        public static void SetDCTUserStrokeLimit(int nDirection, double Min, double Max)
        {
            // Min and Max are scaled ×1000 each, and their order is not checked here. Example:
            // -2.5 becomes -2500.
            Int32 tempMin = Convert.ToInt32(Min * 1000);
            Int32 tempMax = Convert.ToInt32(Max * 1000);
            CKrnlAPI.LASER_SetDCTUserStrokeLimit(nDirection, tempMin, tempMax);
        }

        /// <summary>
        /// 取得User位移鏡的Stroke限制
        /// </summary>
        /// <param name="nDirection"></param>
        /// <param name="Min"></param>
        /// <param name="Max"></param>
        /// <returns></returns>
        public static bool GetDCTUserStrokeLimit(int nDirection, ref double Min, ref double Max)
        {
            int tempMin = 0;
            int tempMax = 0;
            bool ret = CKrnlAPI.LASER_GetDCTUserStrokeLimit(nDirection, ref tempMin, ref tempMax);        
            // Example: 2500 reads back as 2.5.
            Min = tempMin / (double) 1000;
            Max = tempMax / (double) 1000;
            return ret;
        }
    }
}
//$INSERT_ENDOFFILE$
