namespace Calleno.OpenCNC
{
    #region Struct
    /// <summary>
    /// Event IDs and arguments are 16-bit while nUserID and nCatchID are 32-bit, so field order and
    /// types fix the byte offsets of this block.
    /// </summary>
    public struct In_OCK_Listener_Register
    {
	///<summary>Specifies the user's ID of event.</summary>
        public int   nUserID;
	///<summary>Specifies the event's ID to catch.</summary>
        public ushort   nEventID;
	///<summary>Specifies the event's argument to catch.</summary>
        public ushort   nEventArg;
	///<summary>Specifies the event's start event ID to catch.</summary>
        public ushort   nStartID;
	///<summary>Specifies the event's start event argument to catch.</summary>
        public ushort   nStartArg;
	///<summary>Specifies the event's end event ID to catch.</summary>
        public ushort   nEndID;
	///<summary>Specifies the event's end event argument to catch.</summary>
        public ushort   nEndArg;
	///<summary>Specifies the response event's ID.
	///   Specifies the observer function's index number for opencnc.dll.
	///   Specifies the recalled PLC function for <c>syntecplc.dll</c>.
	///   Specifies windows message for <c>OK_App</c>,<c>OK_Lib</c></summary>
        public uint   nCatchID;
	///<summary>Specifies the event's argument when trige event.
	///   For OpenCNC.dlll,specifies the parameter to throw for observer function.
	///   For PLC_Function,specifies the parameter to throw for.
	///   For OK_Lib,OK_App,the input parameters are "HwndFrom" and "HwndTo". ".</summary>
        public ushort   nCatchArg;
    };
    
    #endregion // Struct
}
