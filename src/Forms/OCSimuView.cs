/*
 * Hosts a native path-simulation window inside a control and drives it through window messages and
 * OcUser calls on its Handle. Settings such as angles, colors, view and operating mode are cached
 * in m_ fields. They are sent when a property changes, and all of them are sent again from
 * OnHandleCreated. The nested zone objects (Position, AxisName, Alarm, GlobalVar, Macro) each keep
 * a back-reference to the control and read live data through its Handle, mostly returning 0, "" or
 * null while there is no handle. Notifications from the window arrive in OnWindowEvent and are
 * raised as the control's own events, while actions such as Play, Step and Abort are single action
 * messages.
 */
namespace Calleno.OpenCNC.Forms
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Class OCSimuView.
    /// Implements the <see cref="System.Windows.Forms.Control" />
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Control" />
    public class OCSimuView : Control
    {
        #region INTERNAL CONST VARIABLE

        // From OcApi.h
        private const int OCPSM_GETVERTICALANGLE = 0x464;
        /// <summary>
        /// Message IDs sent to the window with SendMessage or the Msg_ helpers. Where a GET/PUT
        /// pair exists, the PUT is the next number after the GET, as with 0x464 and 0x465 for the
        /// vertical angle.
        /// </summary>
        private const int OCPSM_PUTVERTICALANGLE = 0x465;
        private const int OCPSM_GETHORZONTALANGLE = 0x466;
        private const int OCPSM_PUTHORZONTALANGLE = 0x467;
        private const int OCPSM_GETCACHELEN = 0x468;
        private const int OCPSM_PUTCACHELEN = 0x469;
        private const int OCPSM_GETQUADRANT = 0x46A;
        private const int OCPSM_PUTQUADRANT = 0x46B;
        private const int OCPSM_GETOPMODE = 0x46C;
        private const int OCPSM_PUTOPMODE = 0x46D;
        private const int OCPSM_GETVIEWPOINTMODE = 0x46E;
        private const int OCPSM_PUTVIEWPOINTMODE = 0x46F;
        private const int OCPSM_GETRAPIDLINESTYLE = 0x470;
        private const int OCPSM_PUTRAPIDLINESTYLE = 0x471;
        private const int OCPSM_GETLINENO = 0x472;
        private const int OCPSM_PUTLINENO = 0x473;
        private const int OCPSM_GETFRAMECOLOR = 0x474;
        private const int OCPSM_PUTFRAMECOLOR = 0x475;
        private const int OCPSM_GETGRIDCOLOR = 0x476;
        private const int OCPSM_PUTGRIDCOLOR = 0x477;

        private const int OCPSM_GETGRIDVISIBLE = 0x47E;
        private const int OCPSM_PUTGRIDVISIBLE = 0x47F;
        private const int OCPSM_GETAUTOMARGIN = 0x480;
        private const int OCPSM_PUTAUTOMARGIN = 0x481;
        private const int OCPSM_GETMAINPROGRAM = 0x482;
        private const int OCPSM_PUTMAINPROGRAM = 0x483;
        private const int OCPSM_GETMARGIN = 0x484;
        private const int OCPSM_PUTMARGIN = 0x485;
        private const int OCPSM_GETALARMLIST = 0x486;
        private const int OCPSM_GETGLOBALVAR = 0x487;
        private const int OCPSM_PUTMDIBLOCKS = 0x488;
        private const int OCPSM_GETSEQUENCENO = 0x489;
        private const int OCPSM_GETPROGRAMNAME = 0x48A;
        private const int OCPSM_GETPOSITION = 0x48B;
        private const int OCPSM_CANCELZOOM = 0x48C;
        private const int OCPSM_TOGGLEZOOMFRAME = 0x48D;
        private const int OCPSM_ABORT = 0x48E;
        private const int OCPSM_STEP = 0x48F;
        private const int OCPSM_PLAY = 0x490;
        private const int OCPSM_GETHOLECOUNT = 0x491;
        private const int OCPSM_GETHOLELIST = 0x492;
        private const int OCPSM_GETOBJECTMATRIX = 0x493;
        private const int OCPSM_PUTOBJECTMATRIX = 0x494;
        private const int OCPSM_LPTODP = 0x495;
        private const int OCPSM_GETGRIDUNITMODE = 0x496;
        private const int OCPSM_PUTGRIDUNITMODE = 0x497;
        private const int OCPSM_GETCARETCOLOR = 0x498;
        private const int OCPSM_PUTCARETCOLOR = 0x499;
        private const int OCPSM_GETTEXTCOLOR = 0x49A;
        private const int OCPSM_PUTTEXTCOLOR = 0x49B;
        private const int OCPSM_REPLAY = 0x49C;
        private const int OCPSM_ZOOMBACK = 0x49D;
        private const int OCPSM_GETDRAWMODE = 0x49E;
        private const int OCPSM_PUTDRAWMODE = 0x49F;
        private const int OCPSM_PUTREFRESHENABLED = 0x4A0;
        private const int OCPSM_PLAYWITHMARGIN = 0x4A1;
        private const int OCPSM_PUTGROUPID = 0x4A2;
        private const int OCPSM_PUTSTARTLINENUMBER = 0x4A3;
        private const int OCPSM_GETRAPIDCOLOR = 0x4A4;
        private const int OCPSM_PUTRAPIDCOLOR = 0x4A5;
        private const int OCPSM_GETBLOCKDATA = 0x4A6;
        private const int OCPSM_GETCACHEDATASTATE = 0x4A7;
        private const int OCPSM_UNDOSTEP = 0x4A8;

        // From OCAPI_Dynamic.h
        private const uint OCPSEV_COMPLETE = 1;
        /// <summary>
        /// Event IDs matched in OnWindowEvent. ZOOMACCEPT and DRAWBEGIN are received but raise
        /// nothing, and MOUSEMOVE is turned into a MouseMove event.
        /// </summary>
        private const uint OCPSEV_ALARM = 2;
        private const uint OCPSEV_DRAWBEGIN = 3;
        private const uint OCPSEV_DRAWEND = 4;
        private const uint OCPSEV_SELECTAUTOMARGIN = 5;
        private const uint OCPSEV_ZOOMACCEPT = 6;
        private const uint OCPSEV_MOUSEMOVE = 7;
        #endregion

        #region INTERNAL VARIABLE
        /// <summary>
        /// Cached settings. The initializers here are what OnHandleCreated sends when no property
        /// was set, so both angles start at 0.
        /// </summary>
        private double m_VerticalAngle;
        private double m_HorzontalAngle;
        /// <summary>
        /// The default is 1000 * 128 = 128000. The CacheLen setter sends a new value only when it
        /// differs.
        /// </summary>
        private int m_CacheLen = 1000 * 128;    // How many points to cache.
        private EQuadrant m_Quadrant = EQuadrant.One_RightUp;
        private EOpMode m_OpMode = EOpMode.Simulation;
        private EViewpointMode m_ViewpointMode = EViewpointMode.XYZ_Space;
        private ERapidStyle m_RapidStyle = ERapidStyle.Dot;
        private Color m_RapidColor = Color.LightGreen;
        private Color m_FrameColor = Color.Yellow;
        private Color m_GridColor = Color.LightGray;
        private Color m_TextColor = Color.LightGray;
        private Color m_CaretColor = Color.Yellow;
        private bool m_GridVisible = true;
        private bool m_AutoMargin = true;
        private EGridUnitMode m_GridUnitMode = EGridUnitMode.Metric;
        private bool m_RefreshEnabled = true;
        private int m_GroupID = 1;      // 1 for Channel 1, 2 for Channel 2

        /// <summary>
        /// Accessor objects built once in the constructor. Every zone except TMacroZone reads
        /// through the Handle on each access and keeps no data of its own.
        /// </summary>
        private TPositionZone m_Position;
        private TAxisNameZone m_AxisName;
        private TSimuAlarmZone m_Alarm;
        private TGlobalVariableZone m_GlobalVar;
        private TMacroZone m_Macro;
        #endregion
        
        #region CONST TYPE
        /// <summary>
        /// Margin box passed to and from the window as unmanaged memory through
        /// Marshal.StructureToPtr and PtrToStructure. The field order Xmin, Xmax, Ymin, Ymax, Zmin,
        /// Zmax is the memory layout the window reads, so reordering the fields changes the meaning
        /// of the data.
        /// </summary>
        public struct TObjectMargin
        {
            public double Xmin;
            public double Xmax;
            public double Ymin;
            public double Ymax;
            public double Zmin;
            public double Zmax;
            public TObjectMargin(double Xmin, double Xmax, double Ymin, double Ymax, double Zmin, double Zmax)
            {
                this.Xmin = Xmin;
                this.Xmax = Xmax;
                this.Ymin = Ymin;
                this.Ymax = Ymax;
                this.Zmin = Zmin;
                this.Zmax = Zmax;
            }
        }

        #region Simulation View Class
        /// <summary>
        /// Indexed read-only view of axis positions, fetched from the window at the moment of each
        /// read.
        /// </summary>
        public class TPositionZone
        {
            /// <summary>
            /// Length always reports this fixed 16. The indexer does not check the index against it
            /// and passes it straight to the native call.
            /// </summary>
            private const int NUMOF_AXIS = 16;
            #region Private Variable
            private OCSimuView m_Host = null;
            #endregion

            #region Internal Constructor
            internal TPositionZone(OCSimuView Host)
            {
                m_Host = Host;
            }
            #endregion

            #region Public Method
            public int Length
            {
                get
                { return NUMOF_AXIS; }
            }

            public int this[int index]
            {
                get
                {
                    if (m_Host.Handle == IntPtr.Zero)
                    {
                        return 0;
                    }
                    else
                    {
                        // Each read is a separate native call, so a loop over Length makes 16
                        // calls and may see values from different moments.
                        return OcUser.OCPathSimu_GetPosition(m_Host.Handle, index);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Indexed view of axis names, decoded from an int the window returns for each axis.
        /// </summary>
        public class TAxisNameZone
        {
            /// <summary>
            /// This is 18, while TPositionZone uses 16, so loops over AxisName.Length and
            /// Position.Length cover different counts.
            /// </summary>
            private const int NUMOF_AXIS = 18;

            #region Private Variable
            private OCSimuView m_Host = null;
            #endregion

            #region Internal Constructor
            internal TAxisNameZone(OCSimuView Host)
            {
                m_Host = Host;
            }
            #endregion

            #region Public Method
            public int Length
            {
                get { return NUMOF_AXIS; }
            }

            public string this[int index]
            {
                get
                {
                    if (m_Host.Handle == IntPtr.Zero)
                    {
                        return "";
                    }
                    // The returned int holds the letter in its low byte and a suffix number in the
                    // bits above it. A value of 0 gives an empty name.
                    int Ascii = OcUser.OCPathSimu_GetAxisName(m_Host.Handle, index);
                    if (Ascii == 0)
                    {
                        return "";
                    }
                    // For example, 0x0241 gives low byte 0x41 ('A') and 0x0241 >> 8 = 2, so the
                    // result is "A2". The value 0x41 alone gives a suffix of 0 and the result "A".
                    char AxisName = Convert.ToChar(Ascii & 0xFF);
                    int SuffixNumber = Ascii >> 8;
                    if (SuffixNumber == 0)
                    {
                        return String.Format("{0}", AxisName);
                    }
                    else
                    {
                        return String.Format("{0}{1}", AxisName, SuffixNumber);
                    }
                }
            }
            #endregion
        }
         /// <summary>
         /// Takes a one-shot copy of the window's current alarm list.
         /// </summary>
         public class TSimuAlarmZone
        {
            #region Private Variable
            private OCSimuView m_Host = null;
            #endregion

            #region Internal Constructor
            internal TSimuAlarmZone(OCSimuView Host)
            {
                m_Host = Host;
            }
            #endregion

            #region Public Method
            public TAlarmInfo[] Dump()
            {
                if (m_Host.Handle == IntPtr.Zero)
                {
                    return null;
                }

                int count = 10;      // NOTE: A hard cord here...
                // The buffer holds count alarm records. count is passed as wParam, and SendMessage
                // returns how many records the window wrote.
                IntPtr ptrArray = JMarshal.AllocHGlobal(count * JMarshal.SizeOfAlarmInfo);
                if (ptrArray != IntPtr.Zero)
                {
                    TAlarmInfo[] ret = null;
                    int numAlarms = WinApi.SendMessage(m_Host.Handle, OCPSM_GETALARMLIST, new IntPtr(count), ptrArray).ToInt32();
                    // A result of zero or less returns null, the same as having no handle or a
                    // failed allocation. Callers must test for null rather than expect an empty
                    // array.
                    if (numAlarms > 0)
                    {
                        ret = new TAlarmInfo[numAlarms];
                        if (ret != null)
                        {
                            JMarshal.PtrToAlarmInfo(ptrArray, ret, numAlarms);
                        }
                    }
                    // The buffer is freed on both the alarm and the no-alarm paths, after any
                    // records are copied into the managed array.
                    JMarshal.FreeHGlobal(ptrArray);
                    return ret;
                }
                else
                {
                    return null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Indexed view of global variables, each converted from the native variant to a boxed
        /// object.
        /// </summary>
        public class TGlobalVariableZone
        {
            #region Private Variable
            private OCSimuView m_Host = null;
            #endregion

            #region Internal Constructor
            internal TGlobalVariableZone(OCSimuView Host)
            {
                m_Host = Host;
            }
            #endregion

            #region Public Method
            public int Length
            {
                // The capacity comes from the kernel through CKrnlAPI, not from this window, so
                // Length works without a handle.
                get
                { return CKrnlAPI.NcGlobalGetCapacity(); }
            }

            public object this[int index]
            {
                get
                {
                    // Each read allocates one variant-sized buffer. The window fills it,
                    // PtrToTOcVariant converts it into vs[0], and the buffer is freed. Unlike the
                    // other zones, this indexer does not test Handle first.
                    IntPtr ptrOut = JMarshal.AllocHGlobal(JMarshal.SizeOfTOcVariant);
                    if (ptrOut != IntPtr.Zero)
                    {
                        object[] vs = new object[1];
                        OcUser.OCPathSimu_GetGlobalVar(m_Host.Handle, index, ptrOut);
                        JMarshal.PtrToTOcVariant(ptrOut, vs, 1);
                        JMarshal.FreeHGlobal(ptrOut);
                        return vs[0];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Holds a snapshot of cached block data. Refresh fills it, and Length and the indexer only
        /// read that snapshot.
        /// </summary>
        public class TMacroZone
        {
            #region Private Variable
            private OCSimuView m_Host = null;
            /// <summary>
            /// This stays null until a Refresh returns at least one block.
            /// </summary>
            private TNcBlockData[] m_BlockData = null;
            #endregion

            #region Internal Constructor
            internal TMacroZone(OCSimuView Host)
            {
                m_Host = Host;
            }
            #endregion

            #region Public Method
            /// <summary>
            /// Compares the window's cache state with STATE_CacheReady (4). Any other state,
            /// including Closed or an alarm state, gives false. Handle is not tested here.
            /// </summary>
            public bool isCacheReady
            {
                get
                {
                    int state = WinApi.SendMessage(m_Host.Handle
                        , OCPSM_GETCACHEDATASTATE
                        , IntPtr.Zero
                        , IntPtr.Zero).ToInt32();

                    if (state != (int)ESimuState.STATE_CacheReady)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            public int Length
            {
                get
                {
                    if (m_BlockData == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return m_BlockData.Length;
                    }
                }
            }

            /// <summary>
            /// Have to excute 'Refresh' first, otherwise you get nothing.
            /// </summary>
            public bool Refresh()
            {
                if (m_Host.Handle == IntPtr.Zero)
                {
                    return false;
                }

                // The buffer is 256 * 1024 = 262144 bytes. That byte count is passed as wParam,
                // and the window returns the number of block records it wrote.
                int count = 256 * 1024;
                IntPtr ptrArray = JMarshal.AllocHGlobal(count);
                // The snapshot is cleared before the request, so blocks from an earlier refresh
                // never survive. A refresh that returns no blocks leaves Length at 0.
                m_BlockData = null;

                int numCacheData = WinApi.SendMessage(m_Host.Handle
                    , OCPSM_GETBLOCKDATA
                    , new IntPtr(count)
                    , ptrArray).ToInt32();

                if (numCacheData > 0)
                {
                    m_BlockData = new TNcBlockData[numCacheData];
                    if (m_BlockData != null)
                    {
                        JMarshal.PtrToBlockData(ptrArray, m_BlockData, numCacheData);
                    }
                }

                JMarshal.FreeHGlobal(ptrArray);

                // True only means the request was made, not that any blocks came back, so check
                // Length as well.
                return true;
            }

            public TNcBlockData this[int nIndex]
            {
                get
                {
                    // Reads the last Refresh snapshot. Before any refresh m_BlockData is null and
                    // this throws NullReferenceException. An index outside 0 to Length-1 throws
                    // IndexOutOfRangeException.
                    return m_BlockData[nIndex];
                }
            }
            #endregion
        }
        #endregion

        #region Simulation View Calss Enumerator
        /// <summary>
        /// Values start at 1 and are sent as int with PUTQUADRANT, so One_RightUp is 1 and
        /// Four_RightDown is 4.
        /// </summary>
        public enum EQuadrant
        {
            One_RightUp = 1,
            Two_LeftUp,
            Three_LeftDown,
            Four_RightDown,
        }

        /// <summary>
        /// Values 0 to 4. OpMode and OnHandleCreated send Simulation, Monitor, Browsing and
        /// NoSimulation as their own numbers, but turn DirectDraw into Monitor plus a draw mode.
        /// </summary>
        public enum EOpMode
        {
            Simulation,
            Monitor,
            Browsing,
            DirectDraw,
            NoSimulation,
        }

        /// <summary>
        /// Sent with PUTDRAWMODE next to the operating mode. Its values 0 to 2 differ from EOpMode,
        /// so NoSimulation is 4 as an operating mode but 2 as a draw mode.
        /// </summary>
        private enum EDrawMode
        {
            Simulation,
            DirectDraw,
            NoSimulation,
        }

        /// <summary>
        /// Sent as int 0 to 6 with PUTVIEWPOINTMODE. XYZ_Space (0) is the default.
        /// </summary>
        public enum EViewpointMode
        {
            XYZ_Space,
            XY_Plane,
            YZ_Plane,
            ZX_Plane,
            YX_Plane,
            ZY_Plane,
            XZ_Plane,
        }

        /// <summary>
        /// Sent as int with PUTRAPIDLINESTYLE. The default Dot is 3.
        /// </summary>
        public enum ERapidStyle
        {
            Transparent = 0,
            Solid,
            Dash,
            Dot,
        }

        public enum EGridUnitMode
        {
            Metric = 0,
            Inch,
        }


        /// <summary>
        /// Compared against the value GETCACHEDATASTATE returns. isCacheReady depends on
        /// STATE_CacheReady being 4, so inserting members before it changes that check.
        /// </summary>
        public enum ESimuState // for cache data
        {
            STATE_Closed,
            STATE_RunCaching,
            STATE_RunDiscard,
            STATE_HugeEOF,
            STATE_CacheReady,
            STATE_AlarmCaching,
            STATE_AlarmDiscard,
        }
        #endregion
        #endregion CONST TYPE

        #region INTERNAL HANDLER & FUNCTION
        /// <summary>
        /// Sends every cached setting to the new window, ending with refresh-enabled. LineNo,
        /// MainProgram, StartLineNumber, MDIBlocks and ObjectMargin are not cached, so they are not
        /// re-sent here.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Initial Control
            Msg_PutDouble(OCPSM_PUTVERTICALANGLE, m_VerticalAngle);
            Msg_PutDouble(OCPSM_PUTHORZONTALANGLE, m_HorzontalAngle);
            Msg_PutInt32(OCPSM_PUTCACHELEN, m_CacheLen);
            Msg_PutInt32(OCPSM_PUTQUADRANT, (int)m_Quadrant);
            // This mapping must match the OpMode setter. For example, DirectDraw sends operating
            // mode 1 (Monitor) and draw mode 1, while NoSimulation sends 4 and 2.
            if (m_OpMode == EOpMode.NoSimulation)
            {
                Msg_PutInt32(OCPSM_PUTOPMODE, (int)EOpMode.NoSimulation);
                Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.NoSimulation);
            }
            else if (m_OpMode == EOpMode.DirectDraw)
            {
                Msg_PutInt32(OCPSM_PUTOPMODE, (int)EOpMode.Monitor);
                Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.DirectDraw);
            }
            else
            {
                Msg_PutInt32(OCPSM_PUTOPMODE, (int)m_OpMode);
                Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.Simulation);
            }
            Msg_PutInt32(OCPSM_PUTVIEWPOINTMODE, (int)m_ViewpointMode);
            Msg_PutInt32(OCPSM_PUTRAPIDLINESTYLE, (int)m_RapidStyle);
            Msg_PutColor(OCPSM_PUTRAPIDCOLOR, m_RapidColor);
            Msg_PutColor(OCPSM_PUTFRAMECOLOR, m_FrameColor);
            Msg_PutColor(OCPSM_PUTGRIDCOLOR, m_GridColor);
            Msg_PutColor(OCPSM_PUTTEXTCOLOR, m_TextColor);
            Msg_PutColor(OCPSM_PUTCARETCOLOR, m_CaretColor);
            Msg_PutBoolean(OCPSM_PUTGRIDVISIBLE, m_GridVisible);
            Msg_PutBoolean(OCPSM_PUTAUTOMARGIN, m_AutoMargin);
            Msg_PutInt32(OCPSM_PUTGRIDUNITMODE, (int)m_GridUnitMode);
            Msg_PutInt32(OCPSM_PUTGROUPID, m_GroupID);
            Msg_PutBoolean(OCPSM_PUTREFRESHENABLED, m_RefreshEnabled);
        }

        /// <summary>
        /// Turns window notifications into the control's events. All of them carry EventArgs.Empty,
        /// so handlers read details back from the control, such as Alarm.Dump or LineNo.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
            switch (Id)
            {
                case OCPSEV_COMPLETE:
                    if (OnComplete != null)
                    {
                        OnComplete(this, EventArgs.Empty);
                    }
                    break;

                case OCPSEV_ALARM:
                    if (OnAlarm != null)
                    {
                        OnAlarm(this, EventArgs.Empty);
                    }
                    break;

                case OCPSEV_SELECTAUTOMARGIN:
                    if (OnSelectAutoMargin != null)
                    {
                        OnSelectAutoMargin(this, EventArgs.Empty);
                    }
                    break;

                // Zoom-accept and draw-begin notifications are consumed without raising anything.
                case OCPSEV_ZOOMACCEPT:
                    break;

                case OCPSEV_MOUSEMOVE:
                    // Param is split by division: X = Param / 10000 and Y = (Param % 10000) / 10.
                    // For example, 1230456 gives X 123 and Y 45. The control's OnMouseMove is
                    // raised with no buttons and zero clicks, so MouseMove subscribers see moves
                    // over the native window.
                    this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, (int)Param / 10000, (int)((long)Param % 10000) / 10, 0));
                    break;

                case OCPSEV_DRAWBEGIN:
                    break;

                case OCPSEV_DRAWEND:
                    if (OnDrawEnd != null)
                    {
                        OnDrawEnd(this, EventArgs.Empty);
                    }
                    break;
            }
        }
        #endregion INTERNAL HANDLER & FUNCTION

        #region OCSPECIFED EVENT
        /// <summary>
        /// Each event is raised only from OnWindowEvent and only when it has a subscriber.
        /// </summary>
        public event EventHandler OnComplete;
        /// <summary>
        /// Carries no alarm data; read the list with Alarm.Dump.
        /// </summary>
        public event EventHandler OnAlarm;
        public event EventHandler OnDrawEnd;
        public event EventHandler OnSelectAutoMargin;
        #endregion OCSPECIFED EVENT

        #region Public Const Parameter & Function
        /// <summary>
        /// The window class name is passed to the base. The zones are built before any handle
        /// exists, which is why their members test Handle.
        /// </summary>
        public OCSimuView()
            : base("WC_OCPATHSIMU")
        {
            m_Position = new TPositionZone(this);
            m_AxisName = new TAxisNameZone(this);
            m_Alarm = new TSimuAlarmZone(this);
            m_GlobalVar = new TGlobalVariableZone(this);
            m_Macro = new TMacroZone(this);

            // Default look applied to the control itself, not sent to the window.
            this.BorderStyle = BorderStyle.Fixed3D;
            this.BackColor = Color.Black;
            this.ForeColor = Color.LightGreen;
        }

        #region Initial Parameter
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Each cached setter follows the same pattern: store the value and send it only when it
        /// changed. Setting the same value twice sends once, and OnHandleCreated sends the stored
        /// value again later.
        /// </summary>
        public double VerticalAngle
        {
            set
            {
                if (m_VerticalAngle != value)
                {
                    m_VerticalAngle = value;
                    Msg_PutDouble(OCPSM_PUTVERTICALANGLE, m_VerticalAngle);
                }
            }
            get { return m_VerticalAngle; }
        }

        public double HorzontalAngle
        {
            set
            {
                if (m_HorzontalAngle != value)
                {
                    m_HorzontalAngle = value;
                    Msg_PutDouble(OCPSM_PUTHORZONTALANGLE, m_HorzontalAngle);
                }
            }
            get { return m_HorzontalAngle; }
        }

        public int CacheLen
        {
            set
            {
                if (m_CacheLen != value)
                {
                    m_CacheLen = value;
                    Msg_PutInt32(OCPSM_PUTCACHELEN, m_CacheLen);
                }
            }
            get { return m_CacheLen; }
        }

        public EQuadrant Quadrant
        {
            set
            {
                if (m_Quadrant != value)
                {
                    m_Quadrant = value;
                    Msg_PutInt32(OCPSM_PUTQUADRANT, (int)m_Quadrant);
                }
            }
            get { return m_Quadrant; }
        }

        /// <summary>
        /// The setter maps the mode before sending. Browsing sends operating mode 2 with draw mode
        /// 0 (Simulation), DirectDraw sends 1 and 1, and NoSimulation sends 4 and 2.
        /// </summary>
        public EOpMode OpMode
        {
            set
            {
                if (m_OpMode != value)
                {
                    m_OpMode = value;

                    if (m_OpMode == EOpMode.NoSimulation)
                    {
                        Msg_PutInt32(OCPSM_PUTOPMODE, (int)EOpMode.NoSimulation);
                        Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.NoSimulation);
                    }
                    else if (m_OpMode == EOpMode.DirectDraw)
                    {
                        Msg_PutInt32(OCPSM_PUTOPMODE, (int)EOpMode.Monitor);
                        Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.DirectDraw);
                    }
                    else
                    {
                        Msg_PutInt32(OCPSM_PUTOPMODE, (int)m_OpMode);
                        Msg_PutInt32(OCPSM_PUTDRAWMODE, (int)EDrawMode.Simulation);
                    }
                }
            }
            get { return m_OpMode; }
        }

        public EViewpointMode ViewpointMode
        {
            set
            {
                if (m_ViewpointMode != value)
                {
                    m_ViewpointMode = value;
                    Msg_PutInt32(OCPSM_PUTVIEWPOINTMODE, (int)m_ViewpointMode);
                }
            }
            get { return m_ViewpointMode; }
        }

        public ERapidStyle RapidStyle
        {
            set
            {
                if (m_RapidStyle != value)
                {
                    m_RapidStyle = value;
                    Msg_PutInt32(OCPSM_PUTRAPIDLINESTYLE, (int)m_RapidStyle);
                }
            }
            get { return m_RapidStyle; }
        }

        /// <summary>
        /// Not cached: the setter sends every time and the getter reads the live value, giving 0
        /// without a handle. A value that was set can therefore differ from what get returns later.
        /// </summary>
        public int LineNo
        {
            set
            {
                Msg_PutInt32(OCPSM_PUTLINENO, value);
            }
            get
            {
                if (Handle == IntPtr.Zero)
                {
                    return 0;
                }

                return (int)OcUser.OCPathSimu_GetLineNo(Handle);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [b undo enable].
        /// </summary>
        /// <value><c>true</c> if [b undo enable]; otherwise, <c>false</c>.</value>
        public bool bUndoEnable
        {
            get
            {
                if (Handle == IntPtr.Zero)
                {
                    return false;
                }

                // Only a return of 1 counts as enabled; any other value gives false.
                uint bSuccess = OcUser.OCPathSimu_isUndoEnable(Handle);
                if (bSuccess == 1)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Color != compares the whole Color struct. A named color and FromArgb with the same ARGB
        /// count as different, so switching between them resends.
        /// </summary>
        public Color RapidColor
        {
            set
            {
                if (m_RapidColor != value)
                {
                    m_RapidColor = value;
                    Msg_PutColor(OCPSM_PUTRAPIDCOLOR, m_RapidColor);
                }
            }
            get { return m_RapidColor; }
        }

        public Color FrameColor
        {
            set
            {
                if (m_FrameColor != value)
                {
                    m_FrameColor = value;
                    Msg_PutColor(OCPSM_PUTFRAMECOLOR, m_FrameColor);
                }
            }
            get { return m_FrameColor; }
        }

        public Color GridColor
        {
            set
            {
                if (m_GridColor != value)
                {
                    m_GridColor = value;
                    Msg_PutColor(OCPSM_PUTGRIDCOLOR, m_GridColor);
                }
            }
            get { return m_GridColor; }
        }

        public Color TextColor
        {
            set
            {
                if (m_TextColor != value)
                {
                    m_TextColor = value;
                    Msg_PutColor(OCPSM_PUTTEXTCOLOR, m_TextColor);
                }
            }
            get { return m_TextColor; }
        }

        public Color CaretColor
        {
            set
            {
                if (m_CaretColor != value)
                {
                    m_CaretColor = value;
                    Msg_PutColor(OCPSM_PUTCARETCOLOR, m_CaretColor);
                }
            }
            get { return m_CaretColor; }
        }

        public bool GridVisible
        {
            set
            {
                if (m_GridVisible != value)
                {
                    m_GridVisible = value;
                    Msg_PutBoolean(OCPSM_PUTGRIDVISIBLE, m_GridVisible);
                }
            }
            get { return m_GridVisible; }
        }

        public bool AutoMargin
        {
            set
            {
                if (m_AutoMargin != value)
                {
                    m_AutoMargin = value;
                    Msg_PutBoolean(OCPSM_PUTAUTOMARGIN, m_AutoMargin);
                }
            }
            get { return m_AutoMargin; }
        }

        public EGridUnitMode GridUnitMode
        {
            set
            {
                if (m_GridUnitMode != value)
                {
                    m_GridUnitMode = value;
                    Msg_PutInt32(OCPSM_PUTGRIDUNITMODE, (int)m_GridUnitMode);
                }
            }
            get { return m_GridUnitMode; }
        }

        /// <summary>
        /// Not cached. The getter asks Msg_GetString for the name with a length of 128, and the
        /// setter sends every time.
        /// </summary>
        public string MainProgram
        {
            set
            {
                Msg_PutString(OCPSM_PUTMAINPROGRAM, value);
            }
            get
            {
                return Msg_GetString(OCPSM_GETMAINPROGRAM, 128);
            }
        }

        /// <summary>
        /// Always sends, even when the value is unchanged. It is also cached, so OnHandleCreated
        /// sends it again.
        /// </summary>
        public int GroupID
        {
            set
            {
                m_GroupID = value;
                Msg_PutInt32(OCPSM_PUTGROUPID, m_GroupID);
            }
            get
            {
                return m_GroupID;
            }
        }

        /// <summary>
        /// Write-only and not cached; each set goes straight to the window.
        /// </summary>
        public int StartLineNumber
        {
            set
            {
                Msg_PutInt32(OCPSM_PUTSTARTLINENUMBER, value);
            }
        }

        /// <summary>
        /// Not cached. The setter does nothing without a handle, so a margin set before the handle
        /// exists is dropped. The getter returns an all-zero margin in that case.
        /// </summary>
        public TObjectMargin ObjectMargin
        {
            set
            {
                if (Handle == IntPtr.Zero)
                {
                    return;
                }

                // Marshal.SizeOf gives 48 bytes, six doubles. fDeleteOld is false because the
                // fresh buffer holds no earlier structure.
                IntPtr ptrVar = JMarshal.AllocHGlobal(Marshal.SizeOf(value));
                Marshal.StructureToPtr(value, ptrVar, false);

                WinApi.SendMessage(Handle, OCPSM_PUTMARGIN, IntPtr.Zero, ptrVar);

                JMarshal.FreeHGlobal(ptrVar);
            }

            get
            {
                TObjectMargin ret = new TObjectMargin(0, 0, 0, 0, 0, 0);
                if (Handle != IntPtr.Zero)
                {
                    IntPtr ptrVar = JMarshal.AllocHGlobal(Marshal.SizeOf(ret));

                    WinApi.SendMessage(Handle, OCPSM_GETMARGIN, IntPtr.Zero, ptrVar);

                    // The window fills the buffer during SendMessage, and the struct is copied out
                    // before the buffer is freed.
                    ret = (TObjectMargin)Marshal.PtrToStructure(ptrVar, typeof(TObjectMargin));

                    JMarshal.FreeHGlobal(ptrVar);
                }
                return ret;
            }
        }

        /// <summary>
        /// Read live, giving 0 without a handle.
        /// </summary>
        public int SequenceNo
        {
            get
            {
                if (Handle == IntPtr.Zero)
                {
                    return 0;
                }
                else
                {
                    return (int)OcUser.OCPathSimu_GetSequenceNo(Handle);
                }
            }
        }

        public string ProgramName
        {
            get
            {
                if (Handle == IntPtr.Zero)
                {
                    return null;
                }
                else
                {
                    // An 80-character buffer whose capacity is passed so the native call knows its
                    // room. Without a handle the property returns null, not an empty string.
                    StringBuilder strbuf = new StringBuilder(80);
                    OcUser.OCPathSimu_GetProgramName(Handle, strbuf, strbuf.Capacity);
                    return strbuf.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Write-only and not cached; the text is sent on every set.
        /// </summary>
        public string MDIBlocks
        {
            set
            {
                Msg_PutString(OCPSM_PUTMDIBLOCKS, value);
            }
        }

        /// <summary>
        /// These accessors return the same zone instances for the life of the control.
        /// </summary>
        public TPositionZone Position
        {
            get { return m_Position; }
        }
        public TAxisNameZone AxisName
        {
            get { return m_AxisName; }
        }
        public TSimuAlarmZone Alarm
        {
            get { return m_Alarm; }
        }
        public TGlobalVariableZone GlobalVar
        {
            get { return m_GlobalVar; }
        }

        /// <summary>
        /// Cached, sent only on change, and sent last by OnHandleCreated.
        /// </summary>
        public bool RefreshEnabled
        {
            set
            {
                if(m_RefreshEnabled != value)
                {
                    m_RefreshEnabled = value;
                    Msg_PutBoolean(OCPSM_PUTREFRESHENABLED, m_RefreshEnabled);
                }
            }
            get { return m_RefreshEnabled; }
        }

        public TMacroZone Macro
        {
            get { return m_Macro; }
        }

        #region Action
        /// <summary>
        /// Each action method sends one argument-free action message through Msg_ExecuteAction.
        /// </summary>
        public void CancelZoom()
        {
            Msg_ExecuteAction(OCPSM_CANCELZOOM);
        }

        public void ZoomBack()
        {
            Msg_ExecuteAction(OCPSM_ZOOMBACK);
        }

        public void ToggleZoomFrame()
        {
            Msg_ExecuteAction(OCPSM_TOGGLEZOOMFRAME);

            // Take focus for cursor
            this.Focus();
        }

        public void Abort()
        {
            Msg_ExecuteAction(OCPSM_ABORT);
        }

        public void Step()
        {
            Msg_ExecuteAction(OCPSM_STEP);
        }

        /// <summary>
        /// Steps back one block. bUndoEnable reports whether the window currently allows it.
        /// </summary>
        public void UndoStep()
        {
            Msg_ExecuteAction(OCPSM_UNDOSTEP);
        }

        public void Play()
        {
            Msg_ExecuteAction(OCPSM_PLAY);
        }

        /// <summary>
        /// Works like the ObjectMargin setter but sends PLAYWITHMARGIN, copying the margin into a
        /// temporary unmanaged buffer. Without a handle it returns silently.
        /// </summary>
        public void Play(TObjectMargin margin)
        {
            if (Handle == IntPtr.Zero)
            {
                return;
            }

            IntPtr ptrVar = JMarshal.AllocHGlobal(Marshal.SizeOf(margin));
            Marshal.StructureToPtr(margin, ptrVar, false);

            WinApi.SendMessage(Handle, OCPSM_PLAYWITHMARGIN, IntPtr.Zero, ptrVar);

            JMarshal.FreeHGlobal(ptrVar);
        }

        /// <summary>
        /// Sends the replay action; compare Play, which sends a different message.
        /// </summary>
        public void Replay()
        {
            Msg_ExecuteAction(OCPSM_REPLAY);
        }

        /// <summary>
        /// Sets the draw range of the simulation by the given
        /// start/end sequence numbers and line numbers.
        /// </summary>
        public void SetDrawRange(int nStart_N, int nEnd_N, int nStart_L, int nEnd_L)
        {
            // Does nothing without a handle. The four numbers are passed unchanged in the order
            // start N, end N, start L, end L.
            if (this.Handle != System.IntPtr.Zero)
            {
                OcUser.OCPathSimu_SetDrawRange(Handle, nStart_N, nEnd_N, nStart_L, nEnd_L);
            }
        }
        #endregion
        #endregion
    }
}
