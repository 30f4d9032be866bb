/*
 * Hosts a native text editor window and drives it through window messages: properties and actions
 * send private OCTXM_* codes or standard edit messages to Handle, moving data through JMarshal
 * buffers that are freed right after each call. Bar color, op mode and text are cached in fields
 * and replayed in OnHandleCreated, while write-only settings such as ModifyColor are dropped when
 * Handle is IntPtr.Zero. LoadFile and ReloadFile store the native result in m_FileStatus and throw
 * for any non-Normal result; a non-Normal status then blocks typing and saving. Codes passed to
 * OnWindowEvent become OnSelChanged or OnMouseMove calls.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.Forms
{
	public class OCText : Control
	{
        /// <summary>
        /// Values are the native load or reload result cast to int; Normal (0) means success and
        /// every other value is turned into an exception by ThrowLoadFileException.
        /// </summary>
        public enum EFileStatus
        {
            Normal = 0,
            FileNotFound = 1,
            IsBinaryFile = 2,
            FileSizeLargerThan2GB = 3, 
            LoadFileFailed = 4,
        }

		/// <summary>
		/// Sent to the window as an int with OCTXM_PUTOPMODE, both from the setter and again when
		/// the handle is created.
		/// </summary>
		public enum EOpMode
		{
			Edit        = 0, 
			Monitor     = 1,
			Browser     = 2
        }

        #region Messages

        /// <summary>
        /// Private message codes sent as the message argument of SendMessage. They are non-const
        /// statics, so they cannot serve as switch labels.
        /// </summary>
        private static int OCTXM_PUTBARCOLOR 		= 1224; 
        private static int OCTXM_SAVEFILE 		    = 1225;
        private static int OCTXM_LOADFILE 			= 1226;
        private static int OCTXM_PUTOPMODE 			= 1227;
        private static int OCTXM_GETOPMODE 			= 1228;
        private static int OCTXM_PUTLINENO 			= 1229;
        private static int OCTXM_GETCOLUMN 			= 1230;
        private static int OCTXM_GETLINENO 			= 1231;
        private static int OCTXM_CLEAR 				= 1232;
        private static int OCTXM_GETSTARTLINE 		= 1233;
        private static int OCTXM_RELOADFILE 		= 1234;
        private static int OCTXM_PUTMODIFYCOLOR 	= 1235;
        private static int OCTXM_PUTERRCODECOLOR 	= 1236;
        private static int OCTXM_SAVEFILETO 		= 1237;
        private static int OCTXM_SETROWCOLUMN 		= 1238;
        private static int OCTXM_SETHSCROLLBARVISIBLE 		= 1239;
        #endregion

        /// <summary>
        /// Lets callers read a line as LineText[n]; it keeps only the owning control and asks its
        /// window for the text on each access.
        /// </summary>
        public class TLineTextZone
		{
			private OCText m_Host;

			internal TLineTextZone(OCText aHost)
			{
				m_Host = aHost;
			}

			/// <summary>
			/// Reads one line with EM_GETLINE into a 256-character buffer, so longer lines come
			/// back cut to 256 characters; returns null when the host has no handle.
			/// </summary>
			public string this[int LineNo]
			{
				get
				{
					if(m_Host.Handle == IntPtr.Zero)
					{
						return null;
					}
					
					IntPtr pBuf = JMarshal.AllocHGlobal(256*sizeof(char));
					// EM_GETLINE takes the buffer capacity in characters from the first word of
					// the buffer, so it must be written before sending.
					Marshal.WriteInt16(pBuf, (Int16)256);
					IntPtr Copied = WinApi.SendMessage(m_Host.Handle, WinApi.EM_GETLINE, (IntPtr)LineNo, pBuf);
					// The copied count is clamped to 0..256 before reading, e.g. a result of 300
					// reads 256 characters and a negative one reads none.
					int nCopied = Math.Max(0, Math.Min(256, Copied.ToInt32()));
					string Value = Marshal.PtrToStringUni(pBuf, nCopied);
					JMarshal.FreeHGlobal(pBuf);
					return Value;
				}
			}
		}

        #region WindowsAPI Structure
        /// <summary>
        /// Matches the Win32 CHARRANGE layout of two sequential ints, so it can be copied to and
        /// from the buffers used by EM_EXGETSEL and EM_EXSETSEL.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
			private struct CHARRANGE
		{
			public int cpMin;
			public int cpMax;
			
			public CHARRANGE(int cpMin, int cpMax)
			{
				this.cpMin = cpMin;
				this.cpMax = cpMax;
			}
		}
		
		/// <summary>
		/// Carries the search range, text and result range for Find. Find lays out the native block
		/// by hand instead of marshalling this struct, because the text field must be a pointer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
			private struct FINDTEXTEX
		{
			public CHARRANGE chrg;
			public string lpstrText;
			public CHARRANGE chrgText;
			
			public FINDTEXTEX(String str, int start, int end)
			{
				lpstrText = str;
				chrg.cpMin = start;
				chrg.cpMax = end;
				// The result range is zeroed here and filled only after the search returns.
				chrgText.cpMin = 0;
				chrgText.cpMax = 0;
			}
		}
        #endregion

        /// <summary>
        /// Notification codes matched against the Id given to OnWindowEvent; they are const so they
        /// can be switch labels.
        /// </summary>
        private const uint OCTXNM_SELCHANGED	= 4294964996u;
        private const uint OCTXNM_MOUSEMOVE     = 4294964995u;

        #region | Member |
        /// <summary>
        /// Created once in the constructor and handed out by LineText.
        /// </summary>
        private TLineTextZone m_LineText;

		private Color			m_BarColor = Color.Blue;
		private EOpMode         m_OpMode;
		/// <summary>
		/// -1 marks no line cached; LoadFile resets it and the LineNo getter refreshes it from the
		/// window.
		/// </summary>
		private int				m_LineNo = -1;
		private string			m_FileName;
		/// <summary>
		/// Defaults to Normal until a load or reload reports otherwise; OnKeyPress, SaveFile and
		/// SaveFileTo all check it first.
		/// </summary>
		private EFileStatus		m_FileStatus;
        /// <summary>
        /// Vertical matches the style set in the constructor, where 0x2001C4 already includes the
        /// 0x00200000 vertical scroll bit.
        /// </summary>
        private ScrollBars      m_ScrollBars   = ScrollBars.Vertical;
        private bool            m_isEditable = true;
        /// <summary>
        /// Cache refreshed only by the StartLine getter.
        /// </summary>
        private int             m_StartLine = -1;
        #endregion

        /// <summary>
        /// Raised from OnWindowEvent when the window reports a selection change.
        /// </summary>
        public event System.EventHandler OnSelChanged;

        #region | Constructor/Destructor |
        public OCText() : base("WC_OCHUGEEDIT")
        {
            m_LineText = new TLineTextZone(this);

            // This style is ORed into whatever the base already set; the ScrollBars setter later
            // clears and rewrites only the scroll bits.
            WindowStyle |= 0x2001C4;

            BorderStyle = BorderStyle.Fixed3D;
            BackColor   = Color.White;
            ForeColor   = Color.Black;
        }
        #endregion

        #region | Overide |
        /// <summary>
        /// The base runs first so the window exists. The cached bar color, op mode and text are
        /// then sent, so values assigned before the window existed still reach it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated (e);

            Msg_PutColor(OCTXM_PUTBARCOLOR, m_BarColor);
            Msg_PutInt32(OCTXM_PUTOPMODE, (int)m_OpMode);
            Msg_PutString(WinApi.WM_SETTEXT, Text);
        }

        /// <summary>
        /// The mouse-move parameter packs both coordinates into one number: X is the value divided
        /// by 10000 and Y is the remainder divided by 10, e.g. 1234567 gives X 123 and Y 456.
        /// </summary>
        protected override void OnWindowEvent(UInt32 Id, IntPtr Param)
        {
            uint ucNotifyMessage = Id;

            switch(ucNotifyMessage)
            {
                case OCTXNM_SELCHANGED:
                    if(OnSelChanged != null)
                    {
                        OnSelChanged(this, EventArgs.Empty);
                    }
                    break;

                case OCTXNM_MOUSEMOVE:
                    OnMouseMove( new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, (int)Param /10000 , (int)(Param.ToInt32() %10000) /10 , 0));
                    break;
            }
        }

        /// <summary>
        /// All keys are swallowed while the file status is not Normal. When isEditable is false,
        /// only input keys are swallowed: characters from space to 255, or codes 8, 13 and 16. Any
        /// other key reaches the base.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool isReWord = false;

            if( m_FileStatus != EFileStatus.Normal)
            {
                e.Handled = true;
                return;
            }

            if((e.KeyChar >= ' ' && e.KeyChar <= 255)
                ||(e.KeyChar == 8 || e.KeyChar ==13 || e.KeyChar == 16))
            {
                isReWord = true;
            }

            if(!m_isEditable)
            {
                if(isReWord)
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnKeyPress (e);
        }

        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set
            {
                base.BorderStyle = value;
            }
        }

        /// <summary>
        /// Read only by OnKeyPress; nothing is sent to the window when it changes.
        /// </summary>
        public bool isEditable
        {
            get
            {
                return m_isEditable;
            }
            set
            {
                m_isEditable = value;
            }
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

        #endregion

		#region | ScrollBars |
        /// <summary>
        /// The setter clears both scroll bits with the mask 0xFFCFFFFF, then sets the ones for the
        /// new value; None leaves both cleared. For example, a style of 0x2001C4 set to Horizontal
        /// becomes 0x1001C4.
        /// </summary>
        public ScrollBars ScrollBars
		{
			get { return m_ScrollBars;}
			set 
			{ 
				m_ScrollBars = value;

				uint nNewWindowStyle = WindowStyle;

				// reset scrollbar style
				nNewWindowStyle &= 0xFFCFFFFF;

				switch(m_ScrollBars)
				{
					case ScrollBars.Vertical:
						nNewWindowStyle |= 0x00200000; //WS_VSCROLL
						break;
					case ScrollBars.Horizontal:
						nNewWindowStyle |= 0x00100000; //WS_HSCROLL
						break;
					case ScrollBars.Both:
						nNewWindowStyle |= 0x00300000; //WS_VSCROLL | WS_HSCROLL
						break;
				}

				WindowStyle = nNewWindowStyle;
			}
		}

        /// <summary>
        /// Equal values are ignored so no message is sent. Otherwise the color is cached, which
        /// lets OnHandleCreated replay it.
        /// </summary>
        public Color BarColor
		{
			get { return m_BarColor; }
			set
			{
				if(m_BarColor == value)
				{
					return;
				}
			
				m_BarColor = value;
				Msg_PutColor(OCTXM_PUTBARCOLOR, m_BarColor);
			}
        }

        /// <summary>
        /// Write-only and not cached, so a value set while Handle is IntPtr.Zero is not applied
        /// later.
        /// </summary>
        public bool HScrollBarVisible
        {
            set
            {
                if (Handle == IntPtr.Zero)
                {
                    return;
                }

                Msg_PutBoolean(OCTXM_SETHSCROLLBARVISIBLE , value);
            }
        }

        /// <summary>
        /// Same pattern as BarColor: skip when unchanged, otherwise cache and send; the cached
        /// value is replayed when the handle is created.
        /// </summary>
        public EOpMode OpMode
        {
            get { return m_OpMode;}
            set
            {
                if (m_OpMode == value)
                {
                    return;
                }

                m_OpMode = value;
                Msg_PutInt32(OCTXM_PUTOPMODE, (int)m_OpMode);
            }
        }

        public EFileStatus FileStatus
        {
            get { return m_FileStatus;}
        }

        /// <summary>
        /// Backed by the window's own modify flag through EM_GETMODIFY and EM_SETMODIFY. SaveFile
        /// reads it to skip saving an unchanged file under its stored name.
        /// </summary>
        public bool Modified
		{
			get 
			{ 
				return Msg_GetBoolean(WinApi.EM_GETMODIFY, false);
			}
			set
			{
				if(Handle == IntPtr.Zero)
				{
					return;
				}

				// set the modified flag in the control.
				WinApi.SendMessage(Handle, WinApi.EM_SETMODIFY, (IntPtr)(value ? 1 : 0), IntPtr.Zero);
			}
		}

        /// <summary>
        /// The getter sends 0x43E with a buffer of SelectionLength+1 characters, leaving room for a
        /// terminating null, and reads back a null-terminated Unicode string. The setter replaces
        /// the selection with EM_REPLACESEL and a wParam of 1, which marks the change as undoable.
        /// </summary>
        public string SelectionText
		{
			get 
			{
				if(Handle.Equals(IntPtr.Zero))
				{
					return null;
				}

				int Length = this.SelectionLength+1;
				IntPtr pBuf = JMarshal.AllocHGlobal(Length*sizeof(char));

				WinApi.SendMessage(Handle, 0x43E, IntPtr.Zero, pBuf);
				string sText = Marshal.PtrToStringUni(pBuf);
				JMarshal.FreeHGlobal(pBuf);

				return sText;
			}
			set
			{
				if(Handle.Equals(IntPtr.Zero))
				{
					return;
				}

				//Convert .Net string to Win32 string
				IntPtr hGlobal = JMarshal.StringToHGlobal(value);

				WinApi.SendMessage(Handle, WinApi.EM_REPLACESEL, (IntPtr)1, hGlobal);

				//Free GlobalMemory
				JMarshal.FreeHGlobal(hGlobal);
			}
		}

        /// <summary>
        /// Reads the selection range with EM_EXGETSEL and returns its start, or 0 without a handle.
        /// Setting it collapses the selection to an empty range at that position, so any selection
        /// length is lost.
        /// </summary>
        public int SelectionStart
		{
			get 
			{
				CHARRANGE rg = new CHARRANGE(0, 0);

				if(Handle != IntPtr.Zero)
				{
					IntPtr pBuf = JMarshal.AllocHGlobal(Marshal.SizeOf(rg));
					WinApi.SendMessage(Handle, WinApi.EM_EXGETSEL, IntPtr.Zero, pBuf);
					rg = (CHARRANGE)Marshal.PtrToStructure(pBuf, typeof(CHARRANGE));
					JMarshal.FreeHGlobal(pBuf);
				}
            
				return rg.cpMin;					
			}
			set
			{
				if(Handle != IntPtr.Zero)
				{
					CHARRANGE rg = new CHARRANGE(value, value);
					IntPtr pBuf = JMarshal.AllocHGlobal(Marshal.SizeOf(rg));
					Marshal.StructureToPtr(rg, pBuf, false);
					WinApi.SendMessage(Handle, WinApi.EM_EXSETSEL, IntPtr.Zero, pBuf);
					JMarshal.FreeHGlobal(pBuf);
				}			
			}
		}

        /// <summary>
        /// The length is cpMax minus cpMin. The setter keeps the current start and moves only the
        /// end, e.g. start 10 with value 5 selects 10 to 15. Set SelectionStart first, because
        /// setting the start afterwards collapses the range.
        /// </summary>
        public int SelectionLength
		{
			get 
			{
				CHARRANGE rg = new CHARRANGE(0, 0);

				if(Handle != IntPtr.Zero)
				{
					IntPtr pBuf = JMarshal.AllocHGlobal(Marshal.SizeOf(rg));
					WinApi.SendMessage(Handle, WinApi.EM_EXGETSEL, IntPtr.Zero, pBuf);
					rg = (CHARRANGE)Marshal.PtrToStructure(pBuf, typeof(CHARRANGE));
					JMarshal.FreeHGlobal(pBuf);
				}

				return (rg.cpMax-rg.cpMin);
			}
			set
			{
				if(Handle != IntPtr.Zero)
				{
					CHARRANGE rg = new CHARRANGE(0, 0);

					//get current charater range
					IntPtr pBuf = JMarshal.AllocHGlobal(Marshal.SizeOf(rg));
					WinApi.SendMessage(Handle, WinApi.EM_EXGETSEL, IntPtr.Zero, pBuf);
					rg = (CHARRANGE)Marshal.PtrToStructure(pBuf, typeof(CHARRANGE));

					//Only modify charater range in selection.cpMin
					rg.cpMax = (rg.cpMin+value);

					//Marshal new charater range, and set to control
					Marshal.StructureToPtr(rg, pBuf, false);
					WinApi.SendMessage(Handle, WinApi.EM_EXSETSEL, IntPtr.Zero, pBuf);
					JMarshal.FreeHGlobal(pBuf);
				}
			}
        }

        public string FileName
		{
			get 
			{
				return m_FileName;
			}
        }

        /// <summary>
        /// The getter asks the window for the current line and refreshes the cache, returning 0
        /// without a handle.
        /// </summary>
        public int LineNo
		{
			get
			{
				if(Handle == IntPtr.Zero)
				{
					return 0;
				}

				IntPtr Result = WinApi.SendMessage(Handle, OCTXM_GETLINENO, IntPtr.Zero, IntPtr.Zero);
				m_LineNo = Result.ToInt32();

				return m_LineNo;
			}
			set
			{
				// The cache is refreshed from the window before the comparison. Setting the
				// current line therefore sends nothing, and the negative check applies only to a
				// changed value.
				m_LineNo	= LineNo;
				if(m_LineNo == value)
				{
					return;
				}

				if(value < 0)
				{
					throw new System.ArgumentOutOfRangeException();
				}
			
				m_LineNo = value;
				Msg_PutInt32(OCTXM_PUTLINENO, m_LineNo);
			}
        }

        /// <summary>
        /// Write-only and not cached; ignored while there is no handle.
        /// </summary>
        public Color ModifyColor
		{
			set
			{
				if(Handle == IntPtr.Zero)
				{
					return;
				}

				Msg_PutColor(OCTXM_PUTMODIFYCOLOR, value);
			}
		}

		public Color ErrCodeColor
		{
			set
			{
				if(Handle == IntPtr.Zero)
				{
					return;
				}

				Msg_PutColor(OCTXM_PUTERRCODECOLOR, value);
			}
		}

        public int Col
		{
			get
			{
				return Msg_GetInt32(OCTXM_GETCOLUMN, 0);
			}
        }

        /// <summary>
        /// SetRowColumn uses this as its upper bound for the row.
        /// </summary>
        public int LineCount
		{
			get
			{
				return Msg_GetInt32(WinApi.EM_GETLINECOUNT, 0);
			}
		}

        /// <summary>
        /// The base text is kept, and also sent with WM_SETTEXT, so OnHandleCreated can send it
        /// again when the window is created.
        /// </summary>
        public override string Text
		{
			get { return base.Text; }
			set 
			{
				base.Text = value;
				Msg_PutString(WinApi.WM_SETTEXT, Text);
			}
        }

		public TLineTextZone LineText
		{
			get 
			{
				return m_LineText;
			}
        }

        /// <summary>
        /// Read from the window with OCTXM_GETSTARTLINE, or 0 without a handle; the setter discards
        /// its value.
        /// </summary>
        public int StartLine
        {
            get
            {
                if (Handle == IntPtr.Zero)
                {
                    return 0;
                }

                IntPtr Result = WinApi.SendMessage(Handle, OCTXM_GETSTARTLINE, IntPtr.Zero, IntPtr.Zero);
                m_StartLine = Result.ToInt32();

                return m_StartLine;
            }
            set
            {
            }
        }
        #endregion

        #region | Action |
        /// <summary>
        /// Does nothing unless the file status is Normal. An explicit name is always saved to. With
        /// a null name, the stored name is used and the save happens only if Modified is true. With
        /// no name at all, ArgumentNullException is thrown. A zero result throws
        /// DirectoryNotFoundException. On success the name is stored for later SaveFile(null)
        /// calls.
        /// </summary>
        public void SaveFile(string FileName)
		{
			if(m_FileStatus != EFileStatus.Normal )
			{
				return;
			}

			string sFileName;
			
			if(FileName != null)
			{
				sFileName = FileName;
			}
			else if(m_FileName != null)
			{
				if(!Modified)
				{
					return;
				}
			
				sFileName = m_FileName;
			}
			else
			{
				throw new System.ArgumentNullException();
			}
		
			IntPtr Result = Msg_ExecuteAction(OCTXM_SAVEFILE, sFileName);
		
			if(Result == IntPtr.Zero)
			{
				throw new DirectoryNotFoundException();
			}
		
			m_FileName = sFileName;
        }
		
        /// <summary>
        /// Like SaveFile, but it needs an explicit name, ignores Modified and leaves the stored
        /// FileName unchanged.
        /// </summary>
        public void SaveFileTo(string FileName)
        {
            if (m_FileStatus != EFileStatus.Normal)
            {
                return;
            }

            string sFileName;

            if (FileName != null)
            {
                sFileName = FileName;
            }
            else
            {
                throw new System.ArgumentNullException();
            }

            IntPtr Result = Msg_ExecuteAction(OCTXM_SAVEFILETO, sFileName);

            if (Result == IntPtr.Zero)
            {
                throw new DirectoryNotFoundException();
            }
        }

        /// <summary>
        /// Uses "BOF" and "EOF" as the start and end symbols.
        /// </summary>
        public void LoadFile(string Filename)
		{
			LoadFile(Filename, "BOF", "EOF");
        }

		/// <summary>
		/// The color is converted to a COLORREF and passed with the handle to
		/// OcUser.OCText_AddKeyword. Without a handle the call does nothing, and the keyword is not
		/// kept for later.
		/// </summary>
		public void AddKeyword(string keyword, bool isPrefix, Color crText)
		{
			if(Handle != IntPtr.Zero)
			{
				OcUser.OCText_AddKeyword(Handle, keyword, isPrefix, JMarshal.ColorToCOLORREF(crText));		
			}
		}

		/// <summary>
		/// Packs the name and symbols into one string, e.g. ("a.nc", "BOF", "EOF") sends
		/// "a.nc&lt;BOF,EOF&gt;". FileName is set before loading, so it holds the new name even
		/// when the load throws.
		/// </summary>
		public void LoadFile(string Filename, string StartSymbol, string EndSymbol)
        {
			m_LineNo	= -1;
			m_FileName = Filename;

			string sText = String.Format("{0}<{1},{2}>", Filename, StartSymbol, EndSymbol);

			IntPtr Result	= Msg_ExecuteAction(OCTXM_LOADFILE, (string)sText);
		
			// The native result is the status code itself; any non-Normal value leaves the control
			// refusing keys and saves until a later load succeeds.
			m_FileStatus    = (EFileStatus)(int)Result;
		
			if( m_FileStatus != EFileStatus.Normal)
			{
				ThrowLoadFileException();
			}
		}

		/// <summary>
		/// Updates m_FileStatus the same way LoadFile does and throws for any non-Normal result;
		/// the stored file name is not touched.
		/// </summary>
		public void ReloadFile()
		{
			IntPtr Result = Msg_ExecuteAction(OCTXM_RELOADFILE);
			m_FileStatus    = (EFileStatus)(int)Result;
		
			if( m_FileStatus != EFileStatus.Normal)
			{
				ThrowLoadFileException();
			}        
		}

		/// <summary>
		/// Maps each status to an exception. Unknown values fall to the default case, and Normal
		/// returns without throwing.
		/// </summary>
		private void ThrowLoadFileException()
		{
			switch( m_FileStatus )
			{
				case EFileStatus.FileNotFound :
					throw new System.IO.FileNotFoundException();

                case EFileStatus.IsBinaryFile:
                    throw new System.Exception("Can not load binary File!");

                case EFileStatus.FileSizeLargerThan2GB:
                    throw new System.Exception("File size is larger than 2GB!");
				
                case EFileStatus.LoadFileFailed:
				default:
					throw new System.Exception("Load File Failed!");			
				
                case EFileStatus.Normal:
					break;
			}
		}

        /// <summary>
        /// Builds the native find block by hand: the search CHARRANGE at offset 0, the text pointer
        /// right after it, and the result CHARRANGE after the pointer. It searches down when end is
        /// past start or end is -1, and up otherwise. It returns the match position, -1 without a
        /// handle, and a negative value when nothing is found.
        /// </summary>
        public int Find(string str, int start, int end)
        {
            int ret = 0;
            if (Handle == IntPtr.Zero)
            {
                return -1;
            }
            FINDTEXTEX ft = new FINDTEXTEX(str, start, end);
            int wparam;
            if(((ft.chrg.cpMax > ft.chrg.cpMin)) || (ft.chrg.cpMax == -1))
            {
                wparam = (int)WinApi.FR_DOWN;
            }
            else
            {
                wparam = 0;
            }
            int structSize = Marshal.SizeOf(typeof(CHARRANGE));
            int ptrSize = Marshal.SizeOf(typeof(IntPtr));
            // Despite the names, charRange_cpMin is the offset of the text pointer and
            // charRange_cpMax is the offset of the result range, e.g. 8 and 16 when pointers are 8
            // bytes.
            int charRange_cpMin = structSize;
            int charRange_cpMax = structSize + ptrSize;
            IntPtr plParam = JMarshal.AllocHGlobal((structSize * 2 + ptrSize));
            Marshal.StructureToPtr(ft.chrg, plParam, false);
            IntPtr psTmp = JMarshal.StringToHGlobal(ft.lpstrText);
            Marshal.WriteInt32(plParam, charRange_cpMin, psTmp.ToInt32());
            IntPtr ptr1 = WinApi.SendMessage(Handle, WinApi.EM_FINDTEXTEXW, new IntPtr(wparam), plParam);
            ft.chrgText = (CHARRANGE)Marshal.PtrToStructure(new IntPtr(plParam.ToInt64() + charRange_cpMax), typeof(CHARRANGE));
            JMarshal.FreeHGlobal(psTmp);
            JMarshal.FreeHGlobal(plParam);
            ret = ptr1.ToInt32();
            if(ret >= 0)
            {
                // Start is set before length because setting SelectionStart collapses the
                // selection.
                SelectionStart = ft.chrgText.cpMin;
                SelectionLength = (ft.chrgText.cpMax - ft.chrgText.cpMin);
            }
            return ret;
        }
        /// <summary>
        /// Sends 0x47D with Index as lParam and returns the window's answer, or -1 when there is no
        /// handle.
        /// </summary>
        public int FindNCode(int Index)
        {
            if (Handle == IntPtr.Zero)
            {
                return -1;
            }
            IntPtr ptr1 = WinApi.SendMessage(Handle, 0x47D, IntPtr.Zero, new IntPtr((int) Index));
            return ptr1.ToInt32();
        }

        /// <summary>
        /// If OCTXM_CLEAR returns zero, setting Text to empty clears the window through WM_SETTEXT
        /// instead.
        /// </summary>
        public void Clear()
        {
            IntPtr bOpen = Msg_ExecuteAction(OCTXM_CLEAR, "");

            if (bOpen == IntPtr.Zero)
            {
                Text = "";
            }
        }

        /// <summary>
        /// The row is 1-based, from 1 to LineCount, and the column runs from 0 to 255; values out
        /// of range are ignored without error. The row is sent 0-based, e.g. (1, 0) sends 0 and 0.
        /// </summary>
        public void SetRowColumn(int nRow, int nColumn)
        {
            if (Handle == IntPtr.Zero)
            {
                return;
            }
            if (nRow < 1 || nColumn < 0)
            {
                return;
            }
            if (nRow > this.LineCount || nColumn > 255)
            {
                return;
            }
            WinApi.SendMessage(this.Handle, OCTXM_SETROWCOLUMN, new IntPtr(nRow - 1), new IntPtr(nColumn));
        }
        #endregion
    }
}
