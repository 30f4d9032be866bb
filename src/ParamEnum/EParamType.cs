namespace Calleno.OpenCNC.ParamEnum
{
    /// <summary>
    /// Numeric values are the wire codes, so new types go before NUMOF_PARAM_TYPE, which serves as
    /// the count (8 here).
    /// </summary>
    public enum EParamType
    {
        CNC = 0,	// 一般參數 
	    SPLCA = 1,	// 一般參數 SPLCA
	    SRI = 2,		// 一般參數 SRI (更換硬體或韕體要重傳)		
	    LASER = 3,	// LASER 參數 (開關機生效)
        LASER_GAX = 4, //雷射二軸參數(即時生效)
	    ROT = 5,		// 回轉刀轉速對照表
        ROT_POS = 6,
        EPT_AXIS_VEL_GLITCH = 7,  //檢測軸向速度衍生的雜訊參數
        NUMOF_PARAM_TYPE
    }
}
