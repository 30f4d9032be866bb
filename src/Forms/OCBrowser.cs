/*
 * Wraps a native window class, registered under the name passed to the base constructor, as a .NET
 * control that shows, edits and loads XML pages. Commands and property values travel to the native
 * side as SendMessage calls with WM_USER-based IDs, or as direct OcUser calls. Notifications come
 * back through OnWindowEvent, which unpacks the parameter block and raises the matching .NET
 * event. Some settings are kept in fields so they can be replayed once the native window exists.
 * Per-component properties, values and wrapper objects are reached through three indexer zones. A
 * failed page load is replaced by a built-in error page that names the missing file or section.
 */
namespace Calleno.OpenCNC.Forms
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Drawing;

    #region ... Class Start ...

    public class OCBrowser : Control
    {
        /// <summary>
        /// Sets the font, then creates the three indexer zones once; each zone keeps a reference to
        /// this control and reads Handle on every access, so creating them before the native window
        /// exists is harmless.
        /// </summary>
        public OCBrowser()
            : base("WC_OCBROWSER")
        {
            // Scale factor for the base 9-point font: it stays 1.0 unless the parameter test
            // passes, and then Math.Min of two equal ratios gives 1024/800 = 1.28, so the font
            // becomes 9 * 1.28 = 11.52 points.
            float AdjustRatio = 1.0f;
            // if parameter 3227 is above 1, increase font size
            if (Cnc.Param[3227] > 1)
                AdjustRatio = Math.Min((float)1024 / (float)800
                    , 1024.0f / 800.0f);
            Font = new Font("Arial", 9 * AdjustRatio, FontStyle.Regular);

            m_ComponentProperty = new TComponentPropertyZone(this);
            m_ComponentValue = new TComponentValueZone(this);
            m_Component = new TComponentZone(this);
        }

        #region ... OCBRM Consts ...
        /// <summary>
        /// Request IDs are WM_USER (0x0400) plus an offset from 300 to 348. Offsets 306, 307, 322
        /// and 345 are not defined here, so do not assume the list is contiguous when adding a
        /// message.
        /// </summary>
        const int OCBRM_LOADPAGE = (0x0400 + 300);
        const int OCBRM_GETOPMODE = (0x0400 + 301);
        const int OCBRM_PUTOPMODE = (0x0400 + 302); // Param1:   int32 // 0:一般模式, 1:讀寫模式, 預設為0
        const int OCBRM_GETHINTTEXTBLOCK = (0x0400 + 303); //出答案
        const int OCBRM_GETHINTPICTURE = (0x0400 + 304);  //出答案
        const int OCBRM_GETHINTLINE = (0x0400 + 305);   //出答案
        const int OCBRM_GETPAGEURL = (0x0400 + 308);    //出答案
        const int OCBRM_SETFOCUSTO = (0x0400 + 309);
        const int OCBRM_SETFOCUSTOFIRST = (0x0400 + 310);
        const int OCBRM_SETFOCUSTOLAST = (0x0400 + 311);
        const int OCBRM_FORWARDFOCUS = (0x0400 + 312);
        const int OCBRM_CLEARLOCAL = (0x0400 + 313);
        const int OCBRM_GETPAGENAME = (0x0400 + 314); //出答案
        const int OCBRM_PUTSELXML = (0x0400 + 315);
        const int OCBRM_GETSELXML = (0x0400 + 316); //出答案
        const int OCBRM_PUTNAMESPACE = (0x0400 + 317);
        const int OCBRM_GETNAMESPACE = (0x0400 + 318); //出答案
        const int OCBRM_EXECUTEACTION = (0x0400 + 319);
        const int OCBRM_GETCARETCOLOR = (0x0400 + 320); //出答案
        const int OCBRM_PUTCARETCOLOR = (0x0400 + 321);
        const int OCBRM_DELETESELECTION = (0x0400 + 323);
        const int OCBRM_SAVEPAGE = (0x0400 + 324);
        const int OCBRM_GETREGISTERED = (0x0400 + 325); //出答案
        const int OCBRM_LOADXML = (0x0400 + 326);
        const int OCBRM_GETHSTRETCH = (0x0400 + 327); //出答案
        const int OCBRM_PUTHSTRETCH = (0x0400 + 328);
        const int OCBRM_GETVSTRETCH = (0x0400 + 329); //出答案
        const int OCBRM_PUTVSTRETCH = (0x0400 + 330);
        const int OCBRM_PUTREQUESTEDITMODE = (0x0400 + 331);
        const int OCBRM_GETREQUESTEDITMODE = (0x0400 + 332); //出答案
        const int OCBRM_LOADXMLPAGE = (0x0400 + 333);
        const int OCBRM_PUTREFRESHENABLED = (0x0400 + 334);
        const int OCBRM_PUTCOUNTREFRESH = (0x0400 + 335);
        const int OCBRM_PUTCOUNTSTORAGE = (0x0400 + 336);
        const int OCBRM_GETFOCUSNAME = (0x0400 + 337);//出答案
        const int OCBRM_KEYINFINISH = (0x0400 + 338);
        const int OCBRM_SETFAKEFOCUS = (0x0400 + 339);
        const int OCBRM_GETPAGEWIDTH = (0x0400 + 340); //出答案
        const int OCBRM_GETPAGEHEIGHT = (0x0400 + 341); //出答案
        const int OCBRM_REGISTERPAGEINFO = (0x0400 + 342);
        const int OCBRM_UNREGISTERPAGEINFO = (0x0400 + 343);
        const int OCBRM_PUTSCROLLBAR = (0x0400 + 344);
        const int OCBRM_CLEARCONTENT = (0x0400 + 346);
        const int OCBRM_SETXMLSTRETCHTYPE = (0x0400 + 347);
        const int OCBRM_SETXMLDEFAULTSIZE = (0x0400 + 348);
        #endregion

        #region ... OCBRN Consts ...
        /// <summary>
        /// Notification codes compared in OnWindowEvent; each is one below the previous, from
        /// OCBRNM_REQUESTEDIT down to OCBRNM_PAGESecurityErr_ModelInfo, so a new code must not
        /// collide with this run.
        /// </summary>
        const uint OCBRNM_REQUESTEDIT = (0xFFFFF7CC);
        const uint OCBRNM_EDITORCLOSE = (0xFFFFF7CB);
        const uint OCBRNM_EXTERNACTION = (0xFFFFF7CA);
        const uint OCBRNM_PAGELOAD = (0xFFFFF7C9);
        const uint OCBRNM_HINTCHANGED = (0xFFFFF7C8);
        const uint OCBRNM_VALUECHANGED = (0xFFFFF7C7);
        const uint OCBRNM_FOCUSCHANGED = (0xFFFFF7C6);
        const uint OCBRNM_FOCUSRECYCLE = (0xFFFFF7C5);
        const uint OCBRNM_PAGENOTFOUND = (0xFFFFF7C4);
        const uint OCBRNM_ERRORMESSAGE = (0xFFFFF7C3);
        const uint OCBRNM_DOACTION = (0xFFFFF7C2);
        const uint OCBRNM_VSCROLLCHANGED = (0xFFFFF7C1);
        const uint OCBRNM_HSCROLLCHANGED = (0xFFFFF7C0);
        const uint OCBRNM_PAGECHANGED = (0xFFFFF7BF);
        const uint OCBRNM_BUTTONDOWN = (0xFFFFF7BE);
        const uint OCBRNM_BUTTONUP = (0xFFFFF7BD);
        const uint OCBRNM_MOUSEMOVE = (0xFFFFF7BC);
        const uint OCBRNM_PAGESecurityErr_MakerID = (0xFFFFF7BB);
        const uint OCBRNM_PAGESecurityErr_SerialNo = (0xFFFFF7BA);
        const uint OCBRNM_PAGESecurityErr_MachineType = (0xFFFFF7B9);
        const uint OCBRNM_PAGESecurityErr_ModelInfo = (0xFFFFF7B8);
        #endregion


        #region ... Enum Definition ...
        /// <summary>
        /// Cast to int and sent with OCBRM_PUTOPMODE, both from the OpMode setter and when the
        /// handle is created.
        /// </summary>
        public enum EOpMode
        {
            Browser = 0,
            Edit = 1,
        }

        /// <summary>
        /// Built by casting the raw notification parameter in OnWindowEvent with no range check, so
        /// a number outside 0–2 arrives as an unnamed enum value.
        /// </summary>
        public enum EHintType
        {
            HintLine = 0,
            HintPicture = 1,
            HintBlockText = 2,
        }

        /// <summary>
        /// Also cast straight from the notification parameter; handlers should expect values other
        /// than Forward and Backward.
        /// </summary>
        public enum ERecycleDirection
        {
            Forward = 0,
            Backward = 1,
        }

        /// <summary>
        /// Compared against the raw SendMessage result of OCBRM_LOADPAGE; there is no zero member,
        /// so 0 or any unlisted number counts as a failure, but only 2, 3 and 4 have an error page
        /// in LoadPageErrRedirect.
        /// </summary>
        public enum ELoadPageStatus
        {
            E_LoadSuccess = 1,
            E_FileNotFound = 2,
            E_SectionNotFound = 3,
            E_XmlFormatError = 4,
        }
        #endregion

        #region ... Event Define ...
        public delegate void RequestEditEventHandler(object sender, RequestEditEventArgs e);
        /// <summary>
        /// A handler may change bHandled; OnWindowEvent writes it back into the native parameter
        /// block after the event returns.
        /// </summary>
        public class RequestEditEventArgs : EventArgs
        {
            public string ComponentName; /*非 ByRef, 元件名稱 */
            public string ComponentType; /*非 ByRef, 元件類別 */
            public bool bHandled; /*非 ByRef, 是否不需要系統替本元件執行編輯, */
            public RequestEditEventArgs(string _ComponentName, string _ComponentType, bool _bHandled)
            {
                ComponentName = _ComponentName;
                ComponentType = _ComponentType;
                bHandled = _bHandled;
            }
        }
        public event RequestEditEventHandler OnRequestEdit;

        public delegate void ErrorMessageEventHandler(object sender, ErrorMessageEventArgs e);
        /// <summary>
        /// bHandled round-trips like RequestEditEventArgs: it starts as the native flag and the
        /// handler's final value is written back to the same slot.
        /// </summary>
        public class ErrorMessageEventArgs : EventArgs
        {
            public string ErrorMessageID;
            public bool bHandled;
            public ErrorMessageEventArgs(string _ErrorMessageID, bool _bHandled)
            {
                ErrorMessageID = _ErrorMessageID;
                bHandled = _bHandled;
            }
        }
        public event ErrorMessageEventHandler OnErrorMessage;

        public delegate void ExternalActionEventHandler(object sender, ActionEventArgs e);
        public event ExternalActionEventHandler OnExternalAction;

        public delegate void PageLoadEventHandler(object sender, PageLoadEventArgs e); //FirstPageLoad
        /// <summary>
        /// bFirstLoad is true for any nonzero notification parameter.
        /// </summary>
        public class PageLoadEventArgs : EventArgs
        {
            public bool bFirstLoad; /* 是否為第一次載入此網頁 */
            public PageLoadEventArgs(bool _bFirstLoad)
            {
                bFirstLoad = _bFirstLoad;
            }
        }
        public event PageLoadEventHandler OnPageLoad;

        public delegate void HintChangedEventHandler(object sender, HintChangedEventArgs e);
        public class HintChangedEventArgs : EventArgs
        {
            public EHintType HintType; /* 提示類型 */
            public HintChangedEventArgs(EHintType _HintType)
            {
                HintType = _HintType;
            }
        }
        public event HintChangedEventHandler OnHintChanged;


        public delegate void BrowserEventHandler(object sender, BrowserEventArgs e);
        /// <summary>
        /// PageName is not sent with the notification; OnWindowEvent fills it by querying the
        /// native window at the moment the event is raised.
        /// </summary>
        public class BrowserEventArgs : EventArgs
        {
            public string ComponentName; /* 元件名稱 */
            public string PageName; /* 所屬的OCB網頁名稱 */
            public BrowserEventArgs(string _ComponentName, string _PageName)
            {
                ComponentName = _ComponentName;
                PageName = _PageName;
            }
        }
        public event BrowserEventHandler OnValueChanged;
        public event BrowserEventHandler OnFocusChanged;

        public delegate void FocusRecycleEventHandler(object sender, FocusRecycleEventArgs e);
        public class FocusRecycleEventArgs : EventArgs
        {
            public ERecycleDirection RecycleDirection; /* 回收方向 */
            public FocusRecycleEventArgs(ERecycleDirection _RecycleDirection)
            {
                RecycleDirection = _RecycleDirection;
            }
        }
        public event FocusRecycleEventHandler OnFocusRecycle;

        public delegate void PageNotFoundEventHandler(object sender, PageNotFoundEventArgs e);
        public class PageNotFoundEventArgs : EventArgs
        {
            public string PageName; /* 欲載入的網頁名稱 */
            public PageNotFoundEventArgs(string _PageName)
            {
                PageName = _PageName;
            }
        }
        public event PageNotFoundEventHandler OnPageNotFound;

        public delegate void EditorCloseEventHandler(object sender, EditorCloseEventArgs e);
        /// <summary>
        /// bAccept is true for any nonzero notification parameter.
        /// </summary>
        public class EditorCloseEventArgs : EventArgs
        {
            public bool bAccept; /* 操作者是否接收修改後的屬性值(按下Enter, 否則是Esc) */
            public EditorCloseEventArgs(bool _bAccept)
            {
                bAccept = _bAccept;
            }
        }
        public event EditorCloseEventHandler OnEditorClose;

        public delegate void DoActionEventHandler(object sender, ActionEventArgs e);
        public event DoActionEventHandler DoAction;

        public delegate void PageSecurityErr_MakerIDEventHandler(object sender, PageSecurityErr_MakerIDEventArgs e);
        /// <summary>
        /// The four page-security argument classes share the same shape; each carries only the page
        /// name read as a UTF-16 string from the notification parameter.
        /// </summary>
        public class PageSecurityErr_MakerIDEventArgs : EventArgs
        {
            public string PageName; /* 欲載入的網頁名稱 */
            public PageSecurityErr_MakerIDEventArgs(string _PageName)
            {
                PageName = _PageName;
            }
        }
        public event PageSecurityErr_MakerIDEventHandler OnPageSecurityErr_MakerID;
        public delegate void PageSecurityErr_SerialNoEventHandler(object sender, PageSecurityErr_SerialNoEventArgs e);

        public class PageSecurityErr_SerialNoEventArgs : EventArgs
        {
            public string PageName; /* 欲載入的網頁名稱 */
            public PageSecurityErr_SerialNoEventArgs(string _PageName)
            {
                PageName = _PageName;
            }
        }
        public event PageSecurityErr_SerialNoEventHandler OnPageSecurityErr_SerialNo;

        public delegate void PageSecurityErr_MachineTypeEventHandler(object sender, PageSecurityErr_MachineTypeEventArgs e);
        public class PageSecurityErr_MachineTypeEventArgs : EventArgs
        {
            public string PageName; /* 欲載入的網頁名稱 */
            public PageSecurityErr_MachineTypeEventArgs(string _PageName)
            {
                PageName = _PageName;
            }
        }
        public event PageSecurityErr_MachineTypeEventHandler OnPageSecurityErr_MachineType;

        public delegate void PageSecurityErr_ModelInfoEventHandler(object sender, PageSecurityErr_ModelInfoEventArgs e);
        public class PageSecurityErr_ModelInfoEventArgs : EventArgs
        {
            public string PageName; /* 欲載入的網頁名稱 */
            public PageSecurityErr_ModelInfoEventArgs(string _PageName)
            {
                PageName = _PageName;
            }
        }
        public event PageSecurityErr_ModelInfoEventHandler OnPageSecurityErr_ModelInfo;
        #endregion

        #region ... OnWindowEvent ...
        /// <summary>
        /// Dispatches native notifications by Id; most cases read Param only when a handler is
        /// attached, so with no subscriber the pointer is never dereferenced. Ids not listed fall
        /// through with nothing done.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
            switch (Id)
            {
                // In the four security cases Param is a pointer to a UTF-16 page name, read before
                // the handler runs.
                case OCBRNM_PAGESecurityErr_ModelInfo:
                    if (OnPageSecurityErr_ModelInfo != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_ModelInfo(this, new PageSecurityErr_ModelInfoEventArgs(PageName));
                    }
                    break;
                case OCBRNM_PAGESecurityErr_MachineType:
                    if (OnPageSecurityErr_MachineType != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_MachineType(this, new PageSecurityErr_MachineTypeEventArgs(PageName));
                    }
                    break;
                case OCBRNM_PAGESecurityErr_SerialNo:
                    if (OnPageSecurityErr_SerialNo != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_SerialNo(this, new PageSecurityErr_SerialNoEventArgs(PageName));
                    }
                    break;
                case OCBRNM_PAGESecurityErr_MakerID:
                    if (OnPageSecurityErr_MakerID != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageSecurityErr_MakerID(this, new PageSecurityErr_MakerIDEventArgs(PageName));
                    }
                    break;

                // Param packs the coordinates in decimal: X is the value divided by 10000, and Y
                // is the low four digits divided by ten. For example 1234567 gives X = 123 and Y =
                // 4567 / 10 = 456, so Y can only range 0–999. These cases call OnMouseMove,
                // OnMouseUp and OnMouseDown with no subscriber check.
                case OCBRNM_MOUSEMOVE:
                    OnMouseMove(new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0,
                        Param.ToInt32() / 10000,
                        (int)(Param.ToInt64() % 10000) / 10, 0));
                    break;
                case OCBRNM_BUTTONUP:
                    OnMouseUp(new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0,
                        Param.ToInt32() / 10000,
                        (int)(Param.ToInt64() % 10000) / 10, 0));
                    break;
                case OCBRNM_BUTTONDOWN:
                    OnMouseDown(new MouseEventArgs(TransferParamToButton(Param.ToInt64()), 0,
                        Param.ToInt32() / 10000,
                        (int)(Param.ToInt64() % 10000) / 10, 0));
                    break;

                // Page and scroll change notifications are received but deliberately produce no
                // event.
                case OCBRNM_PAGECHANGED:
                    break;
                case OCBRNM_VSCROLLCHANGED:
                    break;
                case OCBRNM_HSCROLLCHANGED:
                    break;

                case OCBRNM_DOACTION:
                    if (DoAction != null)
                    {
                        string ActionString = Marshal.PtrToStringUni(Param);
                        DoAction(this, new ActionEventArgs(ActionString));
                    }
                    break;
                case OCBRNM_ERRORMESSAGE:
                    if (OnErrorMessage != null)
                    {
                        // Param points to two 32-bit slots: slot 0 holds the address of the UTF-16
                        // message ID and slot 1 holds the handled flag, so the offset of slot 1 is
                        // the size of Int32, which is 4.
                        int OffSet = Marshal.SizeOf(typeof(Int32));
                        int ptrMsgID = Marshal.ReadInt32(Param);
                        bool bHandled = (Marshal.ReadInt32(Param, OffSet) != 0);
                        string ErrorMsgStr = Marshal.PtrToStringUni(new IntPtr(ptrMsgID));
                        ErrorMessageEventArgs eArgs = new ErrorMessageEventArgs(ErrorMsgStr, bHandled);
                        OnErrorMessage(this, eArgs);
                        // Writes the handler's decision back into slot 1 so the native side can
                        // read it after the notification returns; this must run after the handler.
                        Marshal.WriteInt32(Param, OffSet, (eArgs.bHandled ? 1 : 0));
                    }
                    break;
                case OCBRNM_PAGENOTFOUND:
                    if (OnPageNotFound != null)
                    {
                        string PageName = Marshal.PtrToStringUni(Param);
                        OnPageNotFound(this, new PageNotFoundEventArgs(PageName));
                    }
                    break;
                case OCBRNM_FOCUSRECYCLE:
                    if (OnFocusRecycle != null)
                    {
                        // The raw parameter is the direction itself, not a pointer.
                        ERecycleDirection RecycleDirection = (ERecycleDirection)Param.ToInt32();
                        OnFocusRecycle(this, new FocusRecycleEventArgs(RecycleDirection));
                    }
                    break;
                case OCBRNM_FOCUSCHANGED:
                    if (OnFocusChanged != null)
                    {
                        string ComponentName = Marshal.PtrToStringUni(Param);
                        // Reading this.PageName sends another message to the native window while
                        // the notification is being handled.
                        OnFocusChanged(this, new BrowserEventArgs(ComponentName, this.PageName));
                    }
                    break;
                case OCBRNM_VALUECHANGED:
                    if (OnValueChanged != null)
                    {
                        string ComponentName = Marshal.PtrToStringUni(Param);
                        OnValueChanged(this, new BrowserEventArgs(ComponentName, this.PageName));
                    }
                    break;
                case OCBRNM_HINTCHANGED:
                    if (OnHintChanged != null)
                    {
                        EHintType HintType = (EHintType)Param.ToInt32();
                        OnHintChanged(this, new HintChangedEventArgs(HintType));
                    }
                    break;
                case OCBRNM_PAGELOAD:
                    if (OnPageLoad != null)
                    {
                        // The parameter is a plain flag, not a pointer; any nonzero value means
                        // first load.
                        bool bFirstLoad = (Param.ToInt32() != 0);
                        OnPageLoad(this, new PageLoadEventArgs(bFirstLoad));
                    }
                    break;
                case OCBRNM_EXTERNACTION:
                    if (OnExternalAction != null)
                    {
                        string CmdString = Marshal.PtrToStringUni(Param);
                        OnExternalAction(this, new ActionEventArgs(CmdString));
                    }
                    break;
                case OCBRNM_EDITORCLOSE:
                    if (OnEditorClose != null)
                    {
                        bool bAccept = (Param.ToInt32() != 0);
                        OnEditorClose(this, new EditorCloseEventArgs(bAccept));
                    }
                    break;
                case OCBRNM_REQUESTEDIT:
                    if (OnRequestEdit != null)
                    {
                        // Param points to three 32-bit slots: component name address at offset 0,
                        // component type address at offset 4 and the handled flag at offset 8.
                        int OffSet = Marshal.SizeOf(typeof(Int32));
                        //ID 是 C++ 傳過來的 : "ptrCompName, ptrCompType, ptrbHandled"
                        int ptrCompName = Marshal.ReadInt32(Param);
                        int ptrCompType = Marshal.ReadInt32(Param, OffSet);
                        bool bHandled = (Marshal.ReadInt32(Param, (OffSet * 2)) != 0);
                        string ComponentName = Marshal.PtrToStringUni(new IntPtr(ptrCompName));
                        string ComponentType = Marshal.PtrToStringUni(new IntPtr(ptrCompType));
                        RequestEditEventArgs eArgs = new RequestEditEventArgs(ComponentName, ComponentType, bHandled);
                        OnRequestEdit(this, eArgs);
                        // Writes the handler's bHandled back to offset 8 so the native side can
                        // decide whether to run its own editor.
                        Marshal.WriteInt32(Param, (OffSet * 2), (eArgs.bHandled ? 1 : 0));
                    }
                    break;
            }
        }
        #endregion

        #region ... Properties & Events ...

        /// <summary>
        /// Assigned only in the constructor and exposed read-only through ComponentProperty,
        /// ComponentValue and Component.
        /// </summary>
        private TComponentPropertyZone m_ComponentProperty;
        private TComponentValueZone m_ComponentValue;
        private TComponentZone m_Component;

        public class TComponentPropertyZone
        {
            private OCBrowser m_Host;
            internal TComponentPropertyZone(OCBrowser Host)
            {
                m_Host = Host;
            }

            /// <summary>
            /// Indexed by property name. The getter returns null when there is no native handle;
            /// otherwise it reads into a 4096-capacity buffer, so longer text is limited by that
            /// capacity. The setter does nothing without a handle.
            /// </summary>
            public String this[String PropertyName]
            {
                get
                {
                    if (m_Host.Handle == System.IntPtr.Zero)
                        return null;

                    StringBuilder sb = new StringBuilder(4096);
                    OcUser.OCBrowser_GetProperty(m_Host.Handle, PropertyName, sb, sb.Capacity);
                    return sb.ToString();
                }
                set
                {
                    if (m_Host.Handle != System.IntPtr.Zero)
                        OcUser.OCBrowser_PutProperty(m_Host.Handle, PropertyName, value);
                }
            }
        }

        public class TComponentValueZone
        {
            private OCBrowser m_Host;
            internal TComponentValueZone(OCBrowser Host)
            {
                m_Host = Host;
            }

            public Object this[String PropertyName]
            {
                get
                {
                    if (m_Host.Handle == System.IntPtr.Zero)
                        return null;

                    // The native VARIANT is allocated, filled by the native call, converted to a
                    // .NET object and freed within this getter, so the returned object does not
                    // depend on native memory.
                    IntPtr pVariant = JMarshal.AllocVariant();
                    OcUser.OCBrowser_GetValue(m_Host.Handle, PropertyName, pVariant);
                    object RetObj = null;
                    JMarshal.PtrToVariant(pVariant, ref RetObj);
                    JMarshal.FreeVariant(pVariant);
                    return RetObj;
                }
                set
                {
                    if ((m_Host.Handle != System.IntPtr.Zero))
                    {
                        IntPtr pVariant = JMarshal.AllocVariant();
                        // The value is converted into a freshly allocated VARIANT, which is freed
                        // right after the synchronous put call returns.
                        JMarshal.VariantToPtr(value, pVariant);
                        OcUser.OCBrowser_PutValue(m_Host.Handle, PropertyName, pVariant);
                        JMarshal.FreeVariant(pVariant);
                    }
                }
            }
        }

        public class TComponentZone
        {
            private OCBrowser m_Host;
            internal TComponentZone(OCBrowser aHost)
            {
                m_Host = aHost;
            }

            /// <summary>
            /// Each read builds a new TBrowserComponent for the name, so two reads with the same
            /// name give distinct objects and reference comparison between them fails.
            /// </summary>
            public TBrowserComponent this[String szName]
            {
                get
                {
                    return new TBrowserComponent(m_Host, szName);
                }
            }
        }

        /// <summary>
        /// Cached settings that the getters return without asking the native side; OnHandleCreated
        /// replays only some of them.
        /// </summary>
        private EOpMode m_nOpMode;
        int m_nRequestEditMode;
        Color m_CaretColor = Color.Yellow;
        string m_Namespace;
        int m_nStretchType;
        /// <summary>
        /// The default 800x470 is never sent on handle creation; the setter sends it only when the
        /// value changes and a handle already exists.
        /// </summary>
        Size m_XmlDefaultSize = new Size(800, 470);

        /// <summary>
        /// Replays the namespace, caret color, op mode, request-edit mode and refresh flag so
        /// values set before the native window existed take effect. Stretch type, scroll bars and
        /// XmlDefaultSize are not replayed.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Msg_PutString(OCBRM_PUTNAMESPACE, m_Namespace);
            Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
            Msg_PutInt32(OCBRM_PUTOPMODE, (int)m_nOpMode);
            Msg_PutInt32(OCBRM_PUTREQUESTEDITMODE, m_nRequestEditMode);
            Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
        }

        public EOpMode OpMode
        {
            get { return m_nOpMode; }
            set
            {
                // The message is sent only on a real change, so assigning the current value leaves
                // the native side untouched.
                if (m_nOpMode != value)
                {
                    m_nOpMode = value;
                    Msg_PutInt32(OCBRM_PUTOPMODE, (int)m_nOpMode);
                }
            }
        }

        /// <summary>
        /// Queried from the native window on each read; nothing is cached.
        /// </summary>
        public string FocusName
        {
            get { return Msg_GetString(OCBRM_GETFOCUSNAME, 128); }
        }

        /**
         * 註 : 此屬性只可讀取
         * */
        [Obsolete("此屬性只可讀取, 設定無效(MMI-2289)", false)]
        public double HStretch
        {
            // The native value is read as an integer in hundredths, so 128 becomes 1.28. The
            // setter below discards the value.
            get { return (double)(Msg_GetInt32(OCBRM_GETHSTRETCH, 1)) / 100; }
            set { }
        }

        /** 
         * 註 : 此屬性只可讀取
         * */
        [Obsolete("此屬性只可讀取, 設定無效(MMI-2289)", false)]
        public double VStretch
        {
            get { return (double)(Msg_GetInt32(OCBRM_GETVSTRETCH, 1)) / 100; }
            set { }
        }

        public int ScreenStretchType
        {
            get { return m_nStretchType; }
            set
            {
                // Sent only on change; this value is kept in a field but is not replayed by
                // OnHandleCreated.
                if (m_nStretchType != value)
                {
                    m_nStretchType = value;
                    Msg_PutInt32(OCBRM_SETXMLSTRETCHTYPE, m_nStretchType);
                }
            }
        }

        public Size XmlDefaultSize
        {

            get { return m_XmlDefaultSize; }
            set
            {
                if (m_XmlDefaultSize != value)
                {
                    m_XmlDefaultSize = value;
                    // ... 以原本的程式來看, 此語意似，若已建立才需執行更新.
                    if (Handle != System.IntPtr.Zero)
                    {
                        // The Size struct is copied into unmanaged memory, passed as lParam with
                        // wParam zero, and freed once the synchronous SendMessage returns.
                        IntPtr ptrSize = JMarshal.AllocHGlobal(Marshal.SizeOf(m_XmlDefaultSize));
                        Marshal.StructureToPtr(m_XmlDefaultSize, ptrSize, false);
                        WinApi.SendMessage(Handle, OCBRM_SETXMLDEFAULTSIZE, IntPtr.Zero, ptrSize);
                        JMarshal.FreeHGlobal(ptrSize);
                    }
                }
            }
        }

        public virtual Color CaretColor
        {
            get { return m_CaretColor; }
            set
            {
                // Color.Equals also compares whether a color is named, so an ARGB color equal in
                // value to the current named color still counts as a change and is sent.
                if (!m_CaretColor.Equals(value))
                {
                    m_CaretColor = value;
                    Msg_PutColor(OCBRM_PUTCARETCOLOR, m_CaretColor);
                }
            }
        }

        public string HintTextBlock
        {
            // Each hint getter, like PageUrl, PageName and Registered, queries the native window
            // on every read.
            get { return Msg_GetString(OCBRM_GETHINTTEXTBLOCK, 4096); }
        }

        public string HintPicture
        {
            get { return Msg_GetString(OCBRM_GETHINTPICTURE, 256); }
        }

        public string HintLine
        {
            get { return Msg_GetString(OCBRM_GETHINTLINE, 256); }
        }

        public string PageUrl
        {
            get { return Msg_GetString(OCBRM_GETPAGEURL, 256); }
        }

        public string PageName
        {
            get { return Msg_GetString(OCBRM_GETPAGENAME, 128); }
        }

        public int PageWidth
        {
            // Both page dimensions are read live from the native window each time, with no cached
            // copy.
            get { return Msg_GetInt32(OCBRM_GETPAGEWIDTH, 0); }
        }

        public int PageHeight
        {
            get { return Msg_GetInt32(OCBRM_GETPAGEHEIGHT, 0); }
        }

        public string SelXML
        {
            // SelXML keeps no field: the getter reads from the native window and the setter sends
            // every assignment, even a repeated value.
            get
            {
                return Msg_GetString(OCBRM_GETSELXML, 4096);
            }
            set
            {
                Msg_PutString(OCBRM_PUTSELXML, value);
            }
        }

        public int RequestEditMode
        {
            get { return m_nRequestEditMode; }
            // Unlike OpMode, this setter has no change check and sends every assignment; the field
            // keeps the value for replay in OnHandleCreated.
            set
            {
                m_nRequestEditMode = value;
                Msg_PutInt32(OCBRM_PUTREQUESTEDITMODE, m_nRequestEditMode);
            }
        }

        public string Namespace
        {
            get { return m_Namespace; }
            // Also sends on every assignment and is replayed in OnHandleCreated; a null value is
            // stored and passed on as is.
            set
            {
                m_Namespace = value;
                Msg_PutString(OCBRM_PUTNAMESPACE, m_Namespace);
            }
        }

        public string Registered
        {
            get { return Msg_GetString(OCBRM_GETREGISTERED, 4096); }
        }

        public TComponentPropertyZone ComponentProperty
        {
            get { return m_ComponentProperty; }
        }

        public TComponentValueZone ComponentValue
        {
            get { return m_ComponentValue; }
        }

        public TComponentZone Component
        {
            get { return m_Component; }
        }

        private ScrollBars m_SetScrollBar;
        /// <summary>
        /// The ScrollBars value is cast to int for the message and sent only on change; it is not
        /// replayed when the handle is created.
        /// </summary>
        public ScrollBars SetScrollBar
        {
            get { return m_SetScrollBar; }
            set
            {
                if (m_SetScrollBar != value)
                {
                    m_SetScrollBar = value;
                    Msg_PutInt32(OCBRM_PUTSCROLLBAR, (int)m_SetScrollBar);
                }
            }
        }

        /// <summary>
        /// Defaults to true and is replayed in OnHandleCreated, so the native side starts with
        /// refresh enabled unless this is set beforehand.
        /// </summary>
        private bool m_RefreshEnabled = true;
        public bool RefreshEnabled
        {
            get { return m_RefreshEnabled; }
            set
            {
                if (m_RefreshEnabled != value)
                {
                    m_RefreshEnabled = value;
                    Msg_PutBoolean(OCBRM_PUTREFRESHENABLED, m_RefreshEnabled);
                }
            }
        }

        /// <summary>
        /// CountRefresh and CountStorage are write-only: each assignment is sent straight through
        /// and nothing is stored.
        /// </summary>
        public bool CountRefresh
        {
            set
            {
                Msg_PutBoolean(OCBRM_PUTCOUNTREFRESH, value);
            }
        }

        public int CountStorage
        {
            set
            {
                Msg_PutInt32(OCBRM_PUTCOUNTSTORAGE, value);
            }
        }
        #endregion

        #region ... Method Definition ...
        /// <summary>
        /// Passes an empty section to the three-argument overload, which repeats the handle check.
        /// </summary>
        public virtual void LoadPage(string szFileName, bool bShow)
        {

            if (Handle.Equals(IntPtr.Zero))
                return;
            LoadPage(szFileName, "", bShow);
        }

        public virtual void LoadPage(string szFileName, string szSection, bool bShow)
        {

            if (Handle.Equals(IntPtr.Zero))
                return;

            // The SendMessage result itself is the load status, read through the low 32 bits of
            // the pointer.
            IntPtr pParam = SendLoadPageRequest(szFileName, szSection, bShow);
            ELoadPageStatus nErrorType = (ELoadPageStatus)(pParam.ToInt32());
            // Any status other than success goes to the redirect, which is always called with
            // bShow true whatever the caller passed.
            if (nErrorType != ELoadPageStatus.E_LoadSuccess)
                LoadPageErrRedirect(nErrorType, szFileName, szSection, true);
        }

        public virtual void ProcessKeyInFinish()
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            WinApi.SendMessage(Handle, OCBRM_KEYINFINISH, (IntPtr)0, (IntPtr)0);
        }

        public virtual void SetFakeFocus(string ComponentName, int isShow)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            // The name is copied to unmanaged memory for the message and freed after the
            // synchronous SendMessage returns; isShow is passed directly as lParam.
            IntPtr _ComponentName = JMarshal.StringToHGlobal(ComponentName);

            WinApi.SendMessage(Handle, OCBRM_SETFAKEFOCUS, _ComponentName, (IntPtr)isShow);

            JMarshal.FreeHGlobal(_ComponentName);
        }

        public virtual void RegisterPageUpdateInfo()
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            WinApi.SendMessage(Handle, OCBRM_REGISTERPAGEINFO, (IntPtr)0, (IntPtr)0);
        }

        public virtual void UnRegisterPageUpdateInfo()
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            WinApi.SendMessage(Handle, OCBRM_UNREGISTERPAGEINFO, (IntPtr)0, (IntPtr)0);
        }

        public void LoadXML(string PageXml)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            // The XML text is sent as lParam with wParam zero and freed once SendMessage returns.
            IntPtr strPageXml = JMarshal.StringToHGlobal(PageXml);
            WinApi.SendMessage(Handle, OCBRM_LOADXML, IntPtr.Zero, strPageXml);
            JMarshal.FreeHGlobal(strPageXml);
        }

        public void LoadXML(string FileName, string PageXml)
        {
            if (Handle.Equals(IntPtr.Zero))
                return;
            // Uses a different message from the one-argument overload: the file name goes in
            // wParam and the XML in lParam, and both copies are freed after the call.
            IntPtr strPageXml = JMarshal.StringToHGlobal(PageXml);
            IntPtr strLoadfilename = JMarshal.StringToHGlobal(FileName);
            WinApi.SendMessage(Handle, OCBRM_LOADXMLPAGE, strLoadfilename, strPageXml);

            JMarshal.FreeHGlobal(strPageXml);
            JMarshal.FreeHGlobal(strLoadfilename);
        }

        public void SetFocusFirst()
        {
            // The control takes keyboard focus first so that the native focus move inside the page
            // lands in a control that holds focus; the same order is used by SetFocusLast,
            // ForwardFocus and SetFocusTo.
            Focus();
            Msg_ExecuteAction(OCBRM_SETFOCUSTOFIRST);
        }

        public void SetFocusLast()
        {
            Focus();
            Msg_ExecuteAction(OCBRM_SETFOCUSTOLAST);
        }

        public void ForwardFocus()
        {
            Focus();
            Msg_ExecuteAction(OCBRM_FORWARDFOCUS);
        }

        /// <summary>
        /// ExecuteAction, ClearContent, ClearLocal, DeleteSelection and SavePage go through
        /// Msg_ExecuteAction without the explicit handle check used by the load methods.
        /// </summary>
        public void ExecuteAction(string Action)
        {
            Msg_ExecuteAction(OCBRM_EXECUTEACTION, Action);
        }

        public void SetFocusTo(string ComponentName)
        {
            Focus();
            Msg_ExecuteAction(OCBRM_SETFOCUSTO, ComponentName);
        }

        public void ClearContent(string szComponentName)
        {
            Msg_ExecuteAction(OCBRM_CLEARCONTENT, szComponentName);
        }

        public void ClearLocal(string PageName)
        {
            Msg_ExecuteAction(OCBRM_CLEARLOCAL, PageName);
        }

        public void DeleteSelection()
        {
            Msg_ExecuteAction(OCBRM_DELETESELECTION);
        }

        public void SavePage(string Filename)
        {
            Msg_ExecuteAction(OCBRM_SAVEPAGE, Filename);
        }


        /// <summary>
        /// NewPage and NewComponent call OcUser directly rather than sending a message, and do
        /// nothing when there is no handle.
        /// </summary>
        public void NewPage(string PageName, string PageType)
        {
            if (Handle == System.IntPtr.Zero)
                return;
            OcUser.OCBrowser_NewPage(Handle, PageName, PageType);
        }

        public void NewComponent(string ComponentName, string ComponentType)
        {
            if (Handle == System.IntPtr.Zero)
                return;
            OcUser.OCBrowser_NewComponent(Handle, ComponentName, ComponentType);
        }
        #endregion

        /// <summary>
        /// Loads a built-in error page from the standard resource path, then writes a caption into
        /// its FileNameOfLoadPageErr component. The page must be loaded first because that
        /// component exists only on the error page. Other status values leave the control as the
        /// failed load left it.
        /// </summary>
        private void LoadPageErrRedirect(ELoadPageStatus nErrorType, string szFileName, string szSection, bool bShow)
        {
            string strResPath = ResPath.StdResPath;
            switch (nErrorType)
            {
                case ELoadPageStatus.E_FileNotFound:
                    {
                        SendLoadPageRequest(strResPath + @"Common\AppData\FileNotFound.xml", "", bShow);
                        // Keeps only the text after the last backslash, so a path ending in
                        // \Main.xml gives Main.xml; with no backslash, LastIndexOf returns -1 and
                        // the whole name is kept.
                        this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = szFileName.Substring(szFileName.LastIndexOf("\\") + 1);
                    }
                    break;
                case ELoadPageStatus.E_XmlFormatError:
                    {
                        SendLoadPageRequest(strResPath + @"Common\AppData\XmlFormatError.xml", "", bShow);
                        this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = szFileName.Substring(szFileName.LastIndexOf("\\") + 1);
                    }
                    break;
                case ELoadPageStatus.E_SectionNotFound:
                    {
                        SendLoadPageRequest(strResPath + @"Common\AppData\SectionNotFound.xml", "", bShow);
                        string FileinfoPage = szFileName.Substring(szFileName.LastIndexOf("\\") + 1);
                        string strTemp = "";
                        // The two locale branches use the same lookup keys in a different order:
                        // locale 0 joins Missing, section, In and file name with spaces, and any
                        // other locale joins file name, In, section and Missing with no spaces.
                        if (ResMap.Locale == 0)
                        {
                            strTemp = ResMap.Lookup("LoadPage::Missing") + " " + szSection + " " + ResMap.Lookup("LoadPage::In") + " " + FileinfoPage;
                            this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = strTemp;
                        }
                        else
                        {
                            strTemp = FileinfoPage + ResMap.Lookup("LoadPage::In") + szSection + ResMap.Lookup("LoadPage::Missing");
                            this.ComponentProperty["FileNameOfLoadPageErr.Caption"] = strTemp;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the parameter block for OCBRM_LOADPAGE: two pointer-sized slots, the first
        /// holding the address of the load path and the second the address of the section, with
        /// bShow passed in wParam as 1 or 0.
        /// </summary>
        IntPtr SendLoadPageRequest(string szLoadPath, string szSection, bool bShow)
        {
            int nBufferSize = Marshal.SizeOf(typeof(IntPtr));

            IntPtr pParam = Marshal.AllocHGlobal(nBufferSize * 2);

            IntPtr ptrszLoadPath = JMarshal.StringToHGlobal(szLoadPath);
            Marshal.WriteInt32(pParam, 0, ptrszLoadPath.ToInt32());
            IntPtr ptrszSection = JMarshal.StringToHGlobal(szSection);
            Marshal.WriteInt32(pParam, nBufferSize, ptrszSection.ToInt32());

            IntPtr nResult = WinApi.SendMessage(Handle, OCBRM_LOADPAGE, new IntPtr((bShow) ? 1 : 0), pParam);

            // All three unmanaged blocks are freed only after SendMessage returns, because the
            // native side reads them during the call.
            JMarshal.FreeHGlobal(pParam);
            JMarshal.FreeHGlobal(ptrszLoadPath);
            JMarshal.FreeHGlobal(ptrszSection);

            // Returns the raw SendMessage result, which LoadPage interprets as an ELoadPageStatus;
            // the redirect calls ignore it.
            return nResult;
        }
    }

    #endregion
}
