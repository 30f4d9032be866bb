/*
 * Wraps a native browser-style window that edits a list of cycle lines, and talks to it through
 * numbered window messages and named string properties. Requests go out through SendMessage with
 * OCBRM_* codes, or through OCBrowser_GetProperty/PutProperty via the three zone classes, all of
 * which work on the host's handle. Notifications come back in OnWindowEvent, which unpacks native
 * parameter blocks and raises the public events. When the loaded page sets CE_ExtendInputs, the
 * current line's XML is mirrored into XMLDB on focus, page, edit and timer changes. Edits made
 * through RequestEdit/EditorClose, InsertCycle and DeleteCycle push records onto a bounded undo
 * list that Undo replays in reverse, and m_isRecoverAction keeps the replay from recording itself.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Calleno.OpenCNC.Forms
{
    public class OCCycleEdit : Control
    {
        /// <summary>
        /// Request codes sent to the native window with SendMessage; each is an offset from a
        /// shared base of 0x00500, so OCBRM_LOADPAGE is 0x554.
        /// </summary>
        const int OCBRM_LOADPAGE           = 0x00500 + 0x54;
        const int OCBRM_GETOPMODE          = 0x00500 + 0x55;
        const int OCBRM_PUTOPMODE          = 0x00500 + 0x56;
        const int OCBRM_GETHINTTEXTBLOCK   = 0x00500 + 0x57;
        const int OCBRM_GETHINTPICTURE     = 0x00500 + 0x58;
        const int OCBRM_GETHINTLINE        = 0x00500 + 0x59;
        const int OCBRM_GETPAGEURL         = 0x00500 + 0x5C;
        const int OCBRM_SETFOCUSTO         = 0x00500 + 0x5D;
        const int OCBRM_SETFOCUSTOFIRST    = 0x00500 + 0x5E;
        const int OCBRM_SETFOCUSTOLAST     = 0x00500 + 0x5F;
        const int OCBRM_FORWARDFOCUS       = 0x00500 + 0x60;
        const int OCBRM_CLEARLOCAL         = 0x00500 + 0x61;
        const int OCBRM_GETPAGENAME        = 0x00500 + 0x62;
        const int OCBRM_PUTSELXML          = 0x00500 + 0x63;
        const int OCBRM_GETSELXML          = 0x00500 + 0x64;
        const int OCBRM_PUTNAMESPACE       = 0x00500 + 0x65;
        const int OCBRM_GETNAMESPACE       = 0x00500 + 0x66;
        const int OCBRM_EXECUTEACTION      = 0x00500 + 0x67;
        const int OCBRM_GETCARETCOLOR      = 0x00500 + 0x68;
        const int OCBRM_PUTCARETCOLOR      = 0x00500 + 0x69;
        const int OCBRM_DELETESELECTION    = 0x00500 + 0x6B;
        const int OCBRM_SAVEPAGE           = 0x00500 + 0x6C;
        const int OCBRM_GETREGISTERED      = 0x00500 + 0x6D;
        const int OCBRM_LOADXML            = 0x00500 + 0x6E;
        const int OCBRM_GETHSTRETCH        = 0x00500 + 0x6F;
        const int OCBRM_PUTHSTRETCH        = 0x00500 + 0x70;
        const int OCBRM_GETVSTRETCH        = 0x00500 + 0x71;
        const int OCBRM_PUTVSTRETCH        = 0x00500 + 0x72;
        const int OCBRM_PUTREFRESHENABLED  = 0x00500 + 0x76;
        const int OCBRM_KEYINFINISH        = 0x00500 + 0x7A;
        const int OCBRM_SETFAKEFOCUS       = 0x00500 + 0x7B;
        const int OCBRM_REGISTERPAGEINFO   = 0x00500 + 0x7E;
        const int OCBRM_UNREGISTERPAGEINFO = 0x00500 + 0x7F;
        const int OCBRM_SETXMLSTRETCHTYPE  = 0x00500 + 0x83;
        const int OCBRM_SETXMLDEFAULTSIZE  = 0x00500 + 0x84;

        /// <summary>
        /// Notification codes delivered to OnWindowEvent; the negative values are kept in their
        /// unsigned two's-complement form so they can be switch cases against the uint Id.
        /// </summary>
        const uint OCBRNM_REQUESTEDIT      = unchecked((uint)-2100);
        const uint OCBRNM_EDITORCLOSE      = unchecked((uint)-2101);
        const uint OCBRNM_EXTERNACTION     = unchecked((uint)-2102);
        const uint OCBRNM_PAGELOAD         = unchecked((uint)-2103);
        const uint OCBRNM_HINTCHANGED      = unchecked((uint)-2104);
        const uint OCBRNM_VALUECHANGED     = unchecked((uint)-2105);
        const uint OCBRNM_FOCUSCHANGED     = unchecked((uint)-2106);
        const uint OCBRNM_FOCUSRECYCLE     = unchecked((uint)-2107);
        const uint OCBRNM_PAGENOTFOUND     = unchecked((uint)-2108);
        const uint OCBRNM_ERRORMESSAGE     = unchecked((uint)-2109);
        const uint OCBRNM_DOACTION         = unchecked((uint)-2110);
        const uint OCBRNM_VSCROLLCHANGED   = unchecked((uint)-2111);
        const uint OCBRNM_HSCROLLCHANGED   = unchecked((uint)-2112);
        const uint OCBRNM_PAGECHANGED      = unchecked((uint)-2113);
        const uint OCBRNM_BUTTONDOWN       = unchecked((uint)-2114);
        const uint OCBRNM_BUTTONUP         = unchecked((uint)-2115);
        const uint OCBRNM_MOUSEMOVE        = unchecked((uint)-2116);

        /// <summary>
        /// Carries the component name and type from a native edit request; a handler may set
        /// bHandled, and OnWindowEvent writes that value back into the native parameter block.
        /// </summary>
        public class RequestEditEventArgs : EventArgs
        {
            public string ComponentName;
            public string ComponentType;
            public bool bHandled;

            public RequestEditEventArgs(string ComponentName, string ComponentType, bool bHandled)
            {
                this.ComponentName = ComponentName;
                this.ComponentType = ComponentType;
                this.bHandled = bHandled;
            }
        }

        /// <summary>
        /// ErrorMessageID holds the message text read from native memory, not a numeric id;
        /// bHandled round-trips back to the native side.
        /// </summary>
        public class ErrorMessageEventArgs : EventArgs
        {
            public string ErrorMessageID;
            public bool bHandled;

            public ErrorMessageEventArgs(string ErrorMessageID, bool bHandled)
            {
                this.ErrorMessageID = ErrorMessageID;
                this.bHandled = bHandled;
            }
        }

        /// <summary>
        /// The HINTCHANGED parameter is cast straight to this enum, so 0 is HintLine, 1 HintPicture
        /// and 2 HintBlockText.
        /// </summary>
        public enum EHintType { HintLine = 0, HintPicture, HintBlockText };

        public class HintChangedEventArgs : EventArgs
        {
            public EHintType HintType;

            public HintChangedEventArgs(EHintType HintType)
            {
                this.HintType = HintType;
            }
        }

        public class BrowserEventArgs : EventArgs
        {
            public string ComponentName;
            public string PageName;

            public BrowserEventArgs(string ComponentName, string PageName)
            {
                this.ComponentName = ComponentName;
                this.PageName = PageName;
            }
        }

        public class EditorCloseEventArgs : EventArgs
        {
            public bool bAccept;

            public EditorCloseEventArgs(bool bAccept)
            {
                this.bAccept = bAccept;
            }
        }
        /// <summary>
        /// nScroll is the raw VSCROLLCHANGED parameter, passed on unchanged.
        /// </summary>
        public class ScrollEventArgs : EventArgs
        {
            public int nScroll;

            public ScrollEventArgs(int Scroll)
            {
                nScroll = Scroll;
            }
        }
        /// <summary>
        /// nDirection is the raw PAGECHANGED parameter, passed on unchanged.
        /// </summary>
        public class PageEventArgs : EventArgs
        {
            public int nDirection;

            public PageEventArgs(int Direction)
            {
                nDirection = Direction;
            }
        }

        public delegate void RequestEditEventHandler(object sender, RequestEditEventArgs e);
        public delegate void ErrorMessageEventHandler(object sender, ErrorMessageEventArgs e);
        public delegate void HintChangedEventHandler(object sender, HintChangedEventArgs e);
        public delegate void BrowserEventHandler(object sender, BrowserEventArgs e);
        public delegate void EditorCloseEventHandler(object sender, EditorCloseEventArgs e);
        public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);
        public delegate void PageEventHandler(object sender, PageEventArgs e);
        public delegate void DoActionEventHandler(object sender, ActionEventArgs e);

        /// <summary>
        /// Polls CNC execution every 300 ms; the OpMode setter enables it only for Monitor.
        /// </summary>
        private Timer                       m_tmr_300ms;

        // external event
        public event RequestEditEventHandler OnRequestEdit;
        public event ErrorMessageEventHandler OnErrorMessage;
        public event HintChangedEventHandler OnHintChanged;
        public event BrowserEventHandler OnValueChanged;
        public event BrowserEventHandler OnFocusChanged;
        public event EditorCloseEventHandler OnEditorClose;
        public event ScrollEventHandler OnVScrollChanged;
        public event PageEventHandler OnPageChanged;
        public event DoActionEventHandler DoAction;

        private TComponentPropertyZone      m_ComponentProperty;
        private TLineXmlZone                m_LineXml;
        private TTableZone                  m_CETable;

        /// <summary>
        /// Cached mode; the getter refreshes it from CE_OpMode and keeps the old value when the
        /// property holds anything other than 0, 1 or 2.
        /// </summary>
        private EOpMode                     m_OpMode;
        private string                      m_szCycleSchema;
        /// <summary>
        /// Set from the page file name in LoadPage, from InsertCycle's argument, and from
        /// XMLDB.putCycleData's result on a page change; Undo reinserts deleted lines under this
        /// name.
        /// </summary>
        private string                      m_szCycleName;
        /// <summary>
        /// Set by NewCycleFile, LoadCycleFile and SaveCycleFile after the action is sent; it is
        /// never read back from the native window.
        /// </summary>
        private string                      m_szCycleFilename;
        private Color                       m_CaretColor = Color.Yellow;
        /// <summary>
        /// Name of the focused component as reported by FOCUSCHANGED; TTableZone.isFocused tests it
        /// for the line-field pattern.
        /// </summary>
        private string                      m_szFocusField;
        /// <summary>
        /// Undo stack, newest record at the end, capped at MAX_NumOfListAction entries.
        /// </summary>
        private List<CERecords>             m_RecordList;
        private int                         m_nStretchType = 0;
        /// <summary>
        /// Cached so the setter can skip unchanged values; it is sent to the native window only
        /// when a handle exists.
        /// </summary>
        private Size                        m_XmlDefaultSize = new Size(800, 470);
        /// <summary>
        /// Mirrors CE_ExtendInputs from the last successful LoadPage and gates every XMLDB call in
        /// this class.
        /// </summary>
        private bool                        m_bExtendInputs;
        /// <summary>
        /// Pushed to the native window on handle creation and again whenever it changes.
        /// </summary>
        private bool m_RefreshEnabled = true;

        /// <summary>
        /// Creates the zones and the timer before any handle exists. Until the handle is created,
        /// zone reads return null and zone writes are dropped. The timer stays off until Monitor
        /// mode is chosen.
        /// </summary>
        public OCCycleEdit()
            : base("WC_OCBROWSER")
        {
            m_ComponentProperty = new TComponentPropertyZone(this);
            m_LineXml = new TLineXmlZone(this);
            m_CETable = new TTableZone(this);

            m_RecordList = new List<CERecords>();

            m_tmr_300ms                 = new Timer();
            m_tmr_300ms.Interval        = 300;
            m_tmr_300ms.Tick            += new EventHandler(tmr_300ms_Tick);
            m_tmr_300ms.Enabled         = false;
        }

        #region " Win32 API "

        /// <summary>
        /// Sends the caret color and refresh flag held in the fields to the new native window,
        /// including any values set before the handle existed.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // 初始化
            Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
            Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
        }

        /// <summary>
        /// Dispatches native notifications by code; codes with no case fall through the switch and
        /// are ignored.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
            uint nMessage = Id;
            switch (nMessage)
            {
                case OCBRNM_MOUSEMOVE:
                    // Param packs the position as decimal digits: X is the value divided by 10000
                    // and Y is the remainder divided by 10, so 1230450 gives X 123 and Y 45. The
                    // full value also goes to TransferParamToButton. The button-up and button-down
                    // cases below decode the same way.
                    OnMouseMove(new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0, Param.ToInt32() / 10000, (int)(Param.ToInt64() % 10000) / 10, 0));
                    break;

                // MouseUp
                case OCBRNM_BUTTONUP:
                    OnMouseUp(new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0, Param.ToInt32() / 10000, (int)(Param.ToInt64() % 10000) / 10, 0));
                    break;

                // MouseDown
                case OCBRNM_BUTTONDOWN:
                    OnMouseDown(new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0, Param.ToInt32() / 10000, (int)(Param.ToInt64() % 10000) / 10, 0));
                    break;

                //! Event-Handle Request
                case OCBRNM_PAGECHANGED:
                    // With extended inputs, the selected line's XML is handed to XMLDB before
                    // subscribers see the page change, and the name XMLDB returns becomes the
                    // current cycle name.
                    if (m_bExtendInputs) m_szCycleName = XMLDB.putCycleData(LineXml[LineNo]);
                    if (OnPageChanged != null) OnPageChanged(this, new PageEventArgs(Param.ToInt32()));
                break;

                case OCBRNM_PAGENOTFOUND:
                    /* Useless */
                break;

                case OCBRNM_VSCROLLCHANGED:
                    if (OnVScrollChanged != null) OnVScrollChanged(this, new ScrollEventArgs(Param.ToInt32()));
                break;

                case OCBRNM_DOACTION:    //! Call Back: DoAction
                    if (DoAction != null)
                    {
                        // Param points to a UTF-16 action string.
                        string szAction = System.Runtime.InteropServices.Marshal.PtrToStringUni(Param);
                        DoAction(this, new ActionEventArgs(szAction));
                    }
                break;

                // Refer: MsgProc_errorMessage()
                case OCBRNM_ERRORMESSAGE:
                    if (OnErrorMessage == null)
                        break;
                    // Param points to two 32-bit slots: the address of a UTF-16 message string,
                    // then a handled flag. Only the flag is written back, at offset 4, so the
                    // native side sees the handler's decision.
                    int Size1 = Marshal.SizeOf(typeof(int));
                    int nErrorAddress = Marshal.ReadInt32(Param);
                    bool bHandled = Marshal.ReadInt32(Param, Size1) != 0;
                    string szErrorMessage = Marshal.PtrToStringUni(new System.IntPtr(nErrorAddress));
                    ErrorMessageEventArgs e10 = new ErrorMessageEventArgs(szErrorMessage, bHandled);
                    OnErrorMessage(this, e10);
                    Marshal.WriteInt32(Param, Size1, e10.bHandled ? 1 : 0);
                break;

                case OCBRNM_FOCUSCHANGED:
                    m_szFocusField = System.Runtime.InteropServices.Marshal.PtrToStringUni(Param);
                    if (Table.isFocused)
                    {
                        int PreLineNo = LineNo;
                        int CurLineNo = TopLine + System.Convert.ToInt32(m_szFocusField.Substring(1, m_szFocusField.IndexOf("_") - 1));
                        // LineNo is written only on a real change, which avoids a redundant
                        // property write and, with extended inputs, a redundant XMLDB update; the
                        // setter also ignores lines outside 0..Length-1.
                        if (PreLineNo != CurLineNo) LineNo = CurLineNo;
                    }

                    if (OnFocusChanged != null)
                    {
                        // The component name is read from Param again instead of from
                        // m_szFocusField; both come from the same string.
                        string ComponentName = System.Runtime.InteropServices.Marshal.PtrToStringUni(Param);
                        OnFocusChanged(this, new BrowserEventArgs(ComponentName, PageName));
                    }
                    break;
                case OCBRNM_VALUECHANGED:
                    if (OnValueChanged != null)
                    {
                        string ComponentName = System.Runtime.InteropServices.Marshal.PtrToStringUni(Param);
                        OnValueChanged(this, new BrowserEventArgs(ComponentName, PageName));
                    }
                break;

                case OCBRNM_HINTCHANGED:
                    if (OnHintChanged != null)
                    {
                        EHintType x = (EHintType)Param.ToInt32();
                        OnHintChanged(this, new HintChangedEventArgs(x));
                    }
                break;

                // Refer: MsgProc_requestEdit()
                case OCBRNM_REQUESTEDIT:
                    if (OnRequestEdit != null)
                    {
                        //  Marshal.SizeOf(typeof(uint)) == 4
                        int Size = Marshal.SizeOf(typeof(int));

                        // Param layout: two 32-bit string addresses (component name, then
                        // component type) followed by a handled flag at offset 8, which is written
                        // back after the handlers run.
                        int nErrorAddress0 = Marshal.ReadInt32(Param);
                        int nErrorAddress1 = Marshal.ReadInt32(Param, Size);
                        bool bHandled0 = Marshal.ReadInt32(Param, Size * 2) != 0;

                        string szErrorMessage0 = Marshal.PtrToStringUni(new System.IntPtr(nErrorAddress0));
                        string szErrorMessage1 = Marshal.PtrToStringUni(new System.IntPtr(nErrorAddress1));

                        RequestEditEventArgs e0 = new RequestEditEventArgs(szErrorMessage0, szErrorMessage1, bHandled0);
                        OnRequestEdit(this, e0);

                        Marshal.WriteInt32(Param, Size * 2, e0.bHandled ? 1 : 0);
                    }
                    // Saved whether or not a handler took the request; EDITORCLOSE later pushes
                    // this snapshot as the undo record for the edit.
                    m_szBackupLineXml = m_LineXml[LineNo];
                break;

                case OCBRNM_EDITORCLOSE:
                    // Extended-input sync on close. If focus is no longer in the line table,
                    // XMLDB's data for the current cycle name is written into the selected line;
                    // otherwise the line's XML is pushed into XMLDB.
                    if (m_bExtendInputs && Length > 0)
                    {
                        if (!m_CETable.isFocused)
                            LineXml[LineNo] = XMLDB.getCycleData(m_szCycleName);
                        else
                            XMLDB.putCycleData(LineXml[LineNo]);
                    }                   

                    if( OnEditorClose != null )
                    {
                        // A nonzero Param means the edit was accepted.
                        bool bAccept = Param.ToInt32() != 0;
                        OnEditorClose(this, new EditorCloseEventArgs(bAccept));
                    }
                    // During Undo nothing is recorded, so replaying an edit does not add a new
                    // undo entry.
                    if (m_isRecoverAction)
                        break;
                    // Records a Modify entry holding the pre-edit XML saved at REQUESTEDIT,
                    // whether or not the edit was accepted.
                    List<string> CurLineXml = new List<string>();
                    CurLineXml.Add(m_szBackupLineXml);
                    PushRecords(LineNo, CurLineXml);
                break;
                case OCBRNM_EXTERNACTION:
                    /* Useless */
                    break;
            }
        }

        #endregion
        #region " Properties "

        public string CycleSchema
        {
            get
            {
                return m_szCycleSchema;
            }
            set
            {
                m_szCycleSchema = value;
            }
        }
        public EOpMode OpMode
        {
            get
            {
                // CE_OpMode holds the mode as text: "0" Edit, "1" Monitor, "2" Browser.
                string PropertyName = "CE_OpMode";
                string PropertyValue = m_ComponentProperty[PropertyName];
                switch (PropertyValue)
                {
                    case "0":
                        m_OpMode = EOpMode.Edit;
                        break;
                    case "1":
                        m_OpMode = EOpMode.Monitor;
                        break;
                    case "2":
                        m_OpMode = EOpMode.Browser;
                        break;
                }
                return m_OpMode;
            }
            set
            {
                m_OpMode = value;
                string PropertyName = "CE_OpMode";
                switch (m_OpMode)
                {
                    case EOpMode.Edit:
                        m_ComponentProperty[PropertyName] = "0";
                        // Only Monitor runs the polling timer; Edit and Browser stop it.
                        m_tmr_300ms.Enabled = false;
                        break;
                    case EOpMode.Monitor:
                        m_ComponentProperty[PropertyName] = "1";
                        m_tmr_300ms.Enabled = true;
                        break;
                    case EOpMode.Browser:
                        m_ComponentProperty[PropertyName] = "2";
                        m_tmr_300ms.Enabled = false;
                        break;
                }
            }
        }
        public int ScreenStretchType
        {
            get { return this.m_nStretchType; }
            set
            {
                // Unchanged values send nothing to the native window.
                if (this.m_nStretchType == value) return;

                this.m_nStretchType = value;
                this.Msg_PutInt32(OCBRM_SETXMLSTRETCHTYPE, this.m_nStretchType);
            }
        }
        public Size XmlDefaultSize
        {
            get { return this.m_XmlDefaultSize; }
            set
            {
                if (this.m_XmlDefaultSize == value) return;

                this.m_XmlDefaultSize = value;
                if (this.Handle != IntPtr.Zero)
                {
                    // 初始化, 以免 CF412 因為發生驚慌而 Reset
                    IntPtr pSets = JMarshal.AllocHGlobal(Marshal.SizeOf(this.m_XmlDefaultSize));
                    // The Size is copied into unmanaged memory and freed right after SendMessage
                    // returns, so the pointer is valid only during that call.
                    Marshal.StructureToPtr(this.m_XmlDefaultSize, pSets, false);

                    WinApi.SendMessage(this.Handle, OCBRM_SETXMLDEFAULTSIZE, IntPtr.Zero, pSets);
                    JMarshal.FreeHGlobal(pSets);
                }
            }
        }
        [Obsolete("此屬性只可讀取, 設定無效(MMI-2289)", false)]
        public double HStretch
        {
            // The native window reports the stretch as a percentage, so 150 reads as 1.5; the
            // setter does nothing.
            get { return  ((double)Msg_GetInt32(OCBRM_GETHSTRETCH, 1)) / 100.0;}
            set { /* no setter*/ }
        }
        [Obsolete("此屬性只可讀取, 設定無效(MMI-2289)", false)]
        public double VStretch { 
            get { return (((double)Msg_GetInt32(OCBRM_GETVSTRETCH, 1)) / 100.0);}
            set { /* no setter*/ }
        }

        public virtual Color CaretColor
        {
            get
            {
                return m_CaretColor;
            }
            set
            {
                if (!m_CaretColor.Equals(value))
                {
                    m_CaretColor = value;
                    Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
                }
            }
        }

        public string Header
        {
            get { return this.ComponentProperty["CE_Header"]; }
            set { this.ComponentProperty["CE_Header"] = value; }
        }

        public string HintTextBlock
        {
            get
            {
                // The second argument to Msg_GetString differs per message: 4096 here, 256 for
                // picture, line and URL, and 128 for the page name.
                return Msg_GetString(OCBRM_GETHINTTEXTBLOCK, 4096);
            }
        }
        public string HintPicture
        {
            get
            {
                return Msg_GetString(OCBRM_GETHINTPICTURE, 256);
            }
        }
        public string HintLine
        {
            get
            {
                return Msg_GetString(OCBRM_GETHINTLINE, 256);
            }
        }
        public string PageUrl
        {
            get
            {
                return Msg_GetString(OCBRM_GETPAGEURL, 256);
            }
        }
        public string Filename
        {
            get
            {
                return m_szCycleFilename;
            }
        }
        public int LineNo
        {
            get
            {
                // An empty or non-numeric CE_LineNo makes the conversion throw, which yields -1; a
                // null value (no handle) converts to 0.
                try
                {
                    return System.Convert.ToInt32(this.ComponentProperty["CE_LineNo"]);
                }
                catch
                {
                    /* not supported */
                    return -1;
                }
            }
            set
            {
                // Out-of-range values are dropped silently; with Length 5, only 0..4 are accepted.
                if (value < 0 || value >= Length)
                    return;

                this.ComponentProperty["CE_LineNo"] = value.ToString();
                // Selecting a line with extended inputs loads that line's XML into XMLDB.
                if (m_bExtendInputs)
                    XMLDB.putCycleData(LineXml[value]);
            }
        }
        public int PageLineCount
        {
            get
            {
                return System.Convert.ToInt32(this.ComponentProperty["CE_PageLineCount"]);
            }
        }
        public string PageName
        {
            get
            {
                return Msg_GetString(OCBRM_GETPAGENAME, 128);
            }
        }
        public int TopLine
        {
            get
            {
                return System.Convert.ToInt32(this.ComponentProperty["CE_TopLine"]);
            }
            set
            {
                /* if this value is not supported, it therefore plays no impact on result */
                this.ComponentProperty["CE_TopLine"] = value.ToString();
            }
        }

        public int Length
        {
            get
            {
                // An empty CE_Length means no lines, so 0 is returned instead of letting the
                // conversion throw.
                string szLength = ComponentProperty["CE_Length"];
                if (szLength.Length == 0)
                    return 0;

                return System.Convert.ToInt32(szLength);
            }
        }

        public bool Modify
        {
            get
            {
                // CE_Modify is a numeric flag, and any nonzero value counts as modified.
                int nModify = System.Convert.ToInt32(this.ComponentProperty["CE_Modify"]);
                return (nModify != 0);
            }
        }

        public TComponentPropertyZone ComponentProperty
        {
            get
            {
                return m_ComponentProperty;
            }
        }
        public TLineXmlZone LineXml
        {
            get
            {
                return m_LineXml;
            }
        }
        public bool RefreshEnabled
        {
            get { return this.m_RefreshEnabled; }
            set
            {
                if (this.m_RefreshEnabled != value)
                {
                    this.m_RefreshEnabled = value;
                    this.Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, this.m_RefreshEnabled);
                }
            }
        }
        public TTableZone Table
        {
            get
            {
                return m_CETable;
            }
        }

        public bool UseExtendInputs
        {
            get { return m_bExtendInputs; }
        }

        #endregion
        #region " Methods "

        /// <summary>
        /// Loads the file with no section by forwarding an empty section name.
        /// </summary>
        public void LoadPage(string szFileName, bool bShow)
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            LoadPage(szFileName, "", bShow);
        }

        public void LoadPage(string szFileName, string szSection, bool bShow)
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            // The cycle name is set before the load, so it changes even when the load fails.
            m_szCycleName = Path.GetFileNameWithoutExtension(szFileName);

            // The section argument is forwarded as given.
            IntPtr tmpStatus = SendLoadPageRequest(szFileName, szSection, bShow);

            // The SendMessage result is the load status, and 1 means success per ELoadPageStatus.
            ELoadPageStatus Status = (ELoadPageStatus)tmpStatus.ToInt32(); 

            if (Status != ELoadPageStatus.E_LoadSuccess)
            {
                /* load specific default page for each error type */
                LoadPageErrRedirect(Status, szFileName, szSection, true);
                return;
            }

            // The schema and the extended-input flag are applied only after a successful load; on
            // failure both keep their earlier values.
            if (m_szCycleSchema != null)
                OcUser.OCBrowser_PutProperty(this.Handle, "CE_CycleSchema", m_szCycleSchema);

            m_bExtendInputs = (m_ComponentProperty["CE_ExtendInputs"] == "1" ? true : false);
        }
        public void LoadXML(string PageXml)
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            IntPtr pPageXml;
            // The XML text is copied to unmanaged memory for the synchronous SendMessage and freed
            // afterwards.
            pPageXml = JMarshal.StringToHGlobal(PageXml);
            WinApi.SendMessage(Handle, OCBRM_LOADXML, IntPtr.Zero, pPageXml);
            JMarshal.FreeHGlobal(pPageXml);
        }
        public virtual void ProcessKeyInFinish()
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            WinApi.SendMessage(Handle, OCBRM_KEYINFINISH, new IntPtr(0), new IntPtr(0));
        }

        public virtual void SetFakeFocus(string ComponentName, int isShow)
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            IntPtr pComponentName = JMarshal.StringToHGlobal(ComponentName);
            // The component name pointer goes in wParam and isShow goes as the raw lParam.
            WinApi.SendMessage(Handle, OCBRM_SETFAKEFOCUS, pComponentName, new IntPtr(isShow));
            JMarshal.FreeHGlobal(pComponentName);
        }
        public void ForwardFocus()
        {
            Msg_ExecuteAction(OCBRM_FORWARDFOCUS);
        }

        public void SetFocusTo(string ComponentName)
        {
            Msg_ExecuteAction(OCBRM_SETFOCUSTO, ComponentName);
        }

        public void RegisterPageUpdateInfo()
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            WinApi.SendMessage(Handle, OCBRM_REGISTERPAGEINFO, new IntPtr(0), new IntPtr(0));
        }
        public virtual void UnRegisterPageUpdateInfo()
        {
            if (Handle.Equals(IntPtr.Zero)) return;

            WinApi.SendMessage(Handle, OCBRM_UNREGISTERPAGEINFO, new IntPtr(0), new IntPtr(0));
        }
        #endregion
        #region " Action Event "

        public void NewCycleFile(string Filename)
        {
            // An empty name becomes Untitled; a null name would throw on Length.
            if (Filename.Length == 0)
                Filename = "Untitled";  // The name of the file
            // File actions are sent as one command string: the action name, a space, then the file
            // name.
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "NewCycleFile " + Filename);
            m_szCycleFilename = Filename;
        }

        public void LoadCycleFile(string Filename)
        {
            // Loading a file drops the undo history, since the records refer to line numbers of
            // the previous content.
            if (m_RecordList.Count > 0) m_RecordList.Clear();  // Clear records before reload xml
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "LoadCycleFile " + Filename);
            m_szCycleFilename = Filename;

        }

        public void SaveCycleFile(string Filename)
        {
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "SaveCycleFile " + Filename);
            m_szCycleFilename = Filename;
        }

        public void InsertCycle(int nLineNo, string szCycleName)
        {
            m_szCycleName = szCycleName;
            // The command form is InsertCycle <line>,<name>, for example InsertCycle 3,Drill.
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "InsertCycle " + nLineNo.ToString() + "," + szCycleName);
            if (m_bExtendInputs)
                XMLDB.newCycleData(szCycleName);
            if (m_isRecoverAction)
                return;
            List<string> CurLineXml = new List<string>();
            // An InsertLine record carries an empty XML list and only its line number, which Undo
            // deletes; PushRecords drops it if that number exceeds Length.
            PushRecords(nLineNo, CurLineXml, EActionType.InsertLine);
        }

        public void DeleteCycle(int nLineNo)
        {
            // The line's XML is captured before the delete command so that Undo can reinsert it;
            // during Undo nothing is recorded.
            if (!m_isRecoverAction)
	        {
                List<string> CurLineXml = new List<string>();
                CurLineXml.Add(m_LineXml[nLineNo]);
                PushRecords(nLineNo, CurLineXml, EActionType.DeleteLine);
	        }
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, "DeleteCycle " + nLineNo.ToString());
            // After the delete, the line now at LineNo is synced into XMLDB.
            if (m_bExtendInputs)
                XMLDB.putCycleData(LineXml[LineNo]);
        }

        /// <summary>
        /// Replays the newest record in reverse and then removes it; an empty list does nothing.
        /// </summary>
        public void Undo()
        {
            if (m_RecordList.Count == 0)
                return;

            // Set so that the DeleteCycle, InsertCycle and EDITORCLOSE paths skip recording while
            // the replay runs.
            m_isRecoverAction = true;
            CycleData Data;
            Data = m_RecordList[m_RecordList.Count - 1].BackupRecords;
            int nStartLineNo = Data.nStartLineNo;
            switch (m_RecordList[m_RecordList.Count - 1].ActionType)
            {
                case EActionType.InsertLine:    // Delete Line
                    DeleteCycle(nStartLineNo);
                    break;
                case EActionType.DeleteLine:    // Insert Line
                    // The line is reinserted under the current m_szCycleName, then its saved XML
                    // overwrites the new line.
                    InsertCycle(nStartLineNo, m_szCycleName);
                    LineXml[nStartLineNo] = Data.szLineXMLRecordList[0];
                    break;
                case EActionType.Modify:
                    // Each saved line is written back at its original position; if one of them is
                    // the selected line, XMLDB is refreshed with it too.
                    for (int i = 0 ; i < Data.szLineXMLRecordList.Count ; i++)
                    {
                        LineXml[nStartLineNo + i] = Data.szLineXMLRecordList[i];
                        if (m_bExtendInputs && LineNo == nStartLineNo + i)
                            XMLDB.putCycleData(Data.szLineXMLRecordList[i]);
                    }
                    break;
            }
            m_isRecoverAction = false;
            m_RecordList.RemoveAt(m_RecordList.Count - 1);
        }

        public void SetLineBackColor(int nLineNo, string ColorRGB)
        {
            // Ignored outside 0..Length-1; each line has its own CE_LineBackColor<n> property.
            if (nLineNo >= Length || nLineNo < 0)
                return;

            ComponentProperty["CE_LineBackColor" + nLineNo.ToString()] = ColorRGB;
        }

        #endregion
        #region private
        string m_szBackupLineXml = "";
        /// <summary>
        /// True while a monitored cycle start is running, so the first tick after it ends can
        /// resync the selected line once.
        /// </summary>
        bool m_bCycleStart;
        bool m_isRecoverAction = false;
        /// <summary>
        /// Last execution line seen by the timer, so XMLDB is pushed only when that line changes.
        /// </summary>
        int m_nPreExecLineNo;

        /// <summary>
        /// Undo depth limit; when a push exceeds it, the oldest record is dropped.
        /// </summary>
        const int MAX_NumOfListAction = 200;
        struct CERecords
        {
            public EActionType ActionType;
            public CycleData BackupRecords;
        };
        /// <summary>
        /// One undo entry: the first affected line and the XML of each affected line in order, left
        /// empty for an InsertLine.
        /// </summary>
        struct CycleData
        {
            public int nStartLineNo;
            public int nLength;
            public List<string> szLineXMLRecordList;
        }
        enum EActionType
        {
            DeleteLine, InsertLine, Modify
        }
        /// <summary>
        /// Does nothing without extended inputs.
        /// </summary>
        void tmr_300ms_Tick(object sender, System.EventArgs e)
        {
            if (!m_bExtendInputs)
                return;

            // While the CNC is in cycle start in Monitor mode, the value at index 11 of Cnc.State
            // is used as a one-based line number, so 4 selects LineXml[3]. XMLDB is updated only
            // when that number differs from the last one seen.
            if (m_OpMode == EOpMode.Monitor && Cnc.State.CncStatus == Cnc.ECncStatus.CNCSTATUS_C_START)
            {
                m_bCycleStart = true;
                int nCurLineNo = Cnc.State[11];
                if (nCurLineNo != m_nPreExecLineNo)
                {
                    XMLDB.putCycleData(LineXml[nCurLineNo - 1]);
                    m_nPreExecLineNo = nCurLineNo;
                }
            }
            else if (m_bCycleStart)
            {
                // Once cycle start ends, the selected line is pushed into XMLDB a single time and
                // the flag is cleared.
                XMLDB.putCycleData(LineXml[LineNo]);
                m_bCycleStart = false;
            }
        }

        /// <summary>
        /// Appends a record only if its lines fit within Length. With Length 5, start 4 with one
        /// line passes (4+1=5), but start 5 with one line is dropped.
        /// </summary>
        void PushRecords(int nStartLineNo, List<string> szLineXMLList, EActionType ActionType)
        {
            if (nStartLineNo + szLineXMLList.Count > Length)
                return;
            CERecords PushedRecord;
            CycleData OnePieceOfRecord;

            OnePieceOfRecord.nStartLineNo = nStartLineNo;
            OnePieceOfRecord.nLength = szLineXMLList.Count;
            // The list is stored by reference, so later changes to it by the caller show up in the
            // record.
            OnePieceOfRecord.szLineXMLRecordList = szLineXMLList;

            PushedRecord.ActionType = ActionType;
            PushedRecord.BackupRecords = OnePieceOfRecord;

            m_RecordList.Add(PushedRecord);
            // Past 200 records the oldest, at index 0, is removed, so the 201st push evicts the
            // first.
            if (m_RecordList.Count > MAX_NumOfListAction)
	        {
                m_RecordList.RemoveAt(0);
	        }
        }
        #endregion
        #region "Public"
        /// <summary>
        /// Entry point used by EDITORCLOSE and by outside callers to record a Modify; a null list
        /// is ignored.
        /// </summary>
        public void PushRecords(int nStartLineNo, List<string> szLineXMLList)
        {
            if (szLineXMLList == null)
                return;
            PushRecords(nStartLineNo, szLineXMLList, EActionType.Modify);
        }
        #endregion
        #region " Error Handle "
        // ELoadPageStatus
        public enum ELoadPageStatus { E_LoadSuccess = 1, E_FileNotFound, E_SectionNotFound, E_XmlFormatError };
        /// <summary>
        /// The values 0, 1 and 2 match the strings stored in CE_OpMode.
        /// </summary>
        public enum EOpMode { Edit = 0, Monitor, Browser };
        /// <summary>
        /// Loads a standard error page for the status, then writes a caption naming the file;
        /// success or an unknown status does nothing.
        /// </summary>
        void LoadPageErrRedirect(ELoadPageStatus nErrorType, string szFileName, string szSection, bool bShow)
        {
            string stdPath = ResPath.StdResPath;
            switch (nErrorType)
            {
                case ELoadPageStatus.E_FileNotFound:
                    // The error page is loaded without a section and its status is not checked, so
                    // this path never redirects again.
                    SendLoadPageRequest((stdPath + @"Common\AppData\FileNotFound.xml"), "", bShow);
                    // The text after the last backslash is the file name, so C:\Cycles\a.xml gives
                    // a.xml; with no backslash, the whole string is kept.
                    this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = szFileName.Substring(szFileName.LastIndexOf(@"\") + 1);
                    break;
                case ELoadPageStatus.E_XmlFormatError:
                    SendLoadPageRequest((stdPath + @"Common\AppData\XmlFormatError.xml"), "", bShow);
                    this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = szFileName.Substring(szFileName.LastIndexOf(@"\") + 1);
                    break;
                case ELoadPageStatus.E_SectionNotFound:
                    SendLoadPageRequest((stdPath + @"Common\AppData\SectionNotFound.xml"), "", bShow);
                    string szFilename1 = szFileName.Substring(szFileName.LastIndexOf(@"\") + 1);
                    string szMsg1 = "";
                    // Locale 0 puts the words in "Missing section In file" order; other locales
                    // use "file In section Missing" without spaces.
                    if (ResMap.Locale == 0)
                        szMsg1 = ResMap.Lookup("LoadPage::Missing") + " " + szSection + " " + ResMap.Lookup("LoadPage::In") + " " + szFilename1;
                    else
                        szMsg1 = szFilename1 + ResMap.Lookup("LoadPage::In") + szSection + ResMap.Lookup("LoadPage::Missing");

                    this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = szMsg1;
                    break;
                case ELoadPageStatus.E_LoadSuccess:
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a two-slot parameter block: slot 0 holds the path string's address and slot 1 the
        /// section's, each written as a 32-bit value at pointer-size offsets, while bShow goes in
        /// wParam. The block is freed after the synchronous call, and the raw result is returned as
        /// the status.
        /// </summary>
        IntPtr SendLoadPageRequest(string szLoadPath, string szSection, bool bShow)
        {
            int nPtrSize = Marshal.SizeOf(typeof(IntPtr));
            IntPtr pParams = Marshal.AllocHGlobal(2 * nPtrSize);

            IntPtr pLoadPath = JMarshal.StringToHGlobal(szLoadPath);
            Marshal.WriteInt32(pParams, 0, pLoadPath.ToInt32());
            IntPtr pSection = JMarshal.StringToHGlobal(szSection);
            Marshal.WriteInt32(pParams, nPtrSize, pSection.ToInt32());

            IntPtr Result = WinApi.SendMessage(Handle, OCBRM_LOADPAGE, new IntPtr(bShow ? 1 : 0), pParams);
            JMarshal.FreeHGlobal(pParams);
            return Result;
        }
        #endregion
        #region " Zones "
        /// <summary>
        /// Maps property names to OCBrowser_GetProperty/PutProperty on the host's handle; the other
        /// zones and most OCCycleEdit properties go through it.
        /// </summary>
        public class TComponentPropertyZone
        {
            private OCCycleEdit m_Host;

            internal TComponentPropertyZone(OCCycleEdit Host)
            {
                m_Host = Host;
            }

            public string this[string PropertyName]
            {
                get
                {
                    // Without a handle, a read returns null rather than an empty string.
                    if (m_Host.Handle == IntPtr.Zero)
                        return null;

                    // The builder's capacity of 8192 is passed as the limit for the returned
                    // value.
                    StringBuilder szValue = new StringBuilder(8192);
                    OcUser.OCBrowser_GetProperty(m_Host.Handle, PropertyName, szValue, szValue.Capacity);
                    return szValue.ToString();
                }
                set
                {
                    // Writes are dropped silently when no handle exists.
                    if (m_Host.Handle != IntPtr.Zero)
                        OcUser.OCBrowser_PutProperty(m_Host.Handle, PropertyName, value);
                }
            }
        }

        public class TLineXmlZone
        {
            private OCCycleEdit m_Host;

            internal TLineXmlZone(OCCycleEdit Host)
            {
                m_Host = Host;
            }

            public string this[int nLineNo]
            {
                get
                {
                    string PropertyName = "CE_LineXml" + nLineNo.ToString();
                    return m_Host.ComponentProperty[PropertyName];
                }
                set
                {
                    string PropertyName = "CE_LineXml" + nLineNo.ToString();
                    m_Host.ComponentProperty[PropertyName] = value;
                }
            }
        }

        public class TTableZone
        {
            private OCCycleEdit m_Host;

            internal TTableZone(OCCycleEdit Host)
            {
                m_Host = Host;
            }

            public bool isFocused
            {
                get
                {
                    // Matches names that start with L, then optional digits and an underscore, the
                    // row-field form parsed in FOCUSCHANGED; with no focus reported yet, the table
                    // counts as not focused.
                    Regex LineField = new Regex("^L[0-9]*_.*");
                    if (m_Host.m_szFocusField == null)
                        return false;

                    return LineField.IsMatch(m_Host.m_szFocusField);
                }
            }
        }
        #endregion
    }
}
