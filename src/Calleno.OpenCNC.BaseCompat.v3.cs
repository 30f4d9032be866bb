namespace Calleno.OpenCNC
{
    /// <summary>
    /// Returns status information about Ethernet tunnel device service agent. 
    /// </summary>
    
    public struct In_OCK_ETMgr_isAliveParams
    {
        /// <summary>
        /// Identifies which logical tunnel device the isAlive query is about. The result comes back
        /// in Out_OCK_ETMgr_isAliveParams.hr as an error code. The RegisterEventEx and
        /// RegisterPollingEventEx results also return an hEvent handle alongside hr.
        /// </summary>
        public int nLogDeviceId;
    }


    /// <summary>
    /// Returns the service result of  OCK_ETMgr_isAlive 
    /// </summary>
    public struct Out_OCK_ETMgr_isAliveParams
    {

        //out, retval, def:hr
        public int hr;

    }


    /// <summary>
    ///     Register a event for specified member, and return a handle. Event will active if member data is changed, specific to OCK_ETMgr_Event.
    /// </summary>
 

    public struct Out_OCK_ETMgr_RegisterEventEx
    {

        // Return error code.           
        //   out, retval, def:hr
        public int hr;

        //out, def:hEvent
        public uint hEvent;

    }

    /// <summary>
    ///     Register a event for specified member, and return a handle. Event will active on every packet through, specific to OCK_ETMgr_Event.
    /// </summary>


    public struct Out_OCK_ETMgr_RegisterPollingEventEx
    {

        // Return error code.           
        //   out, retval, def:hr
        public int hr;

        //out, def:hEvent
        public uint hEvent;

    }



}
