/*
 * OCFenuBar drives a native window created under the class name "WC_OCFENU", and it does so
 * entirely through OCFBM_ message codes sent by the base class's Msg_ helpers. Most top-level
 * properties cache their value in a field and also send it, and OnHandleCreated replays those
 * cached fields. Button settings are never cached: the Button indexer returns TFenuButton proxies
 * that send a named message on every read or write. Traffic in the other direction arrives through
 * OnWindowEvent as OCFBNM_ notification ids. Those become DoAction, key and focus callbacks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Calleno.OpenCNC.Forms {
	/***********************************************/
	/* Event Argument */

	public class ActionEventArgs : EventArgs {
		public	string	Action;

		public	ActionEventArgs(string Action) {
			this.Action = Action;
		}
	}

	/***********************************************/
	/* OC Fenu Bar Control */

	public  class OCFenuBar : Control {
		/***********************************************/
		/* Constant Definition */

		private	const int	OCFBM_PUTNUMOFBUTTON			= WinApi.WM_USER + 400;
		/// <summary>
		/// Private codes are offsets from WM_USER, the range Windows leaves free for a window
		/// class's own messages. Most settings have a PUT code and a matching GET code.
		/// </summary>
		private	const int	OCFBM_GETNUMOFBUTTON			= WinApi.WM_USER + 401;
		private	const int	OCFBM_PUTFENUXML				= WinApi.WM_USER + 402;
		private	const int	OCFBM_GETFENUXML				= WinApi.WM_USER + 403;
		private	const int	OCFBM_PUTGROUPNAME				= WinApi.WM_USER + 404;
		private	const int	OCFBM_GETGROUPNAME				= WinApi.WM_USER + 405;
		private	const int	OCFBM_PUTROOTFENU				= WinApi.WM_USER + 406;
		private	const int	OCFBM_GETROOTFENU				= WinApi.WM_USER + 407;
		private	const int	OCFBM_PUTKEYPREVIEW				= WinApi.WM_USER + 408;
		private	const int	OCFBM_GETKEYPREVIEW				= WinApi.WM_USER + 409;
		private	const int	OCFBM_LINKTO					= WinApi.WM_USER + 410;

		private	const int	OCFBM_GETBUTTONSTATE			= WinApi.WM_USER + 412;
		private	const int	OCFBM_PUTBUTTONSTATE			= WinApi.WM_USER + 413;
		private	const int	OCFBM_GETBUTTONVISIBLE			= WinApi.WM_USER + 414;
		private	const int	OCFBM_PUTBUTTONVISIBLE			= WinApi.WM_USER + 415;
		private	const int	OCFBM_GETBUTTONTEXTOVERPIC		= WinApi.WM_USER + 416;
		private	const int	OCFBM_PUTBUTTONTEXTOVERPIC		= WinApi.WM_USER + 417;
		private	const int	OCFBM_GETBUTTONBACKCOLOR		= WinApi.WM_USER + 418;
		private	const int	OCFBM_PUTBUTTONBACKCOLOR		= WinApi.WM_USER + 419;
		private	const int	OCFBM_GETBUTTONHOLDDOWN			= WinApi.WM_USER + 420;
		private	const int	OCFBM_PUTBUTTONHOLDDOWN			= WinApi.WM_USER + 421;
		private	const int	OCFBM_GETBUTTONPICTURE			= WinApi.WM_USER + 422;
		private	const int	OCFBM_PUTBUTTONPICTURE			= WinApi.WM_USER + 423;
		private	const int	OCFBM_GETBUTTONLIGHTON			= WinApi.WM_USER + 424;
		private	const int	OCFBM_PUTBUTTONLIGHTON			= WinApi.WM_USER + 425;
		private	const int	OCFBM_GETACTIVEFENU				= WinApi.WM_USER + 426;
		private	const int	OCFBM_GETBUTTONCAPTION			= WinApi.WM_USER + 427;
		private	const int	OCFBM_PUTBUTTONCAPTION			= WinApi.WM_USER + 428;
		private	const int	OCFBM_GETBUTTONFORECOLOR		= WinApi.WM_USER + 429;
		private	const int	OCFBM_PUTBUTTONFORECOLOR		= WinApi.WM_USER + 430;
		private	const int	OCFBM_PUTUSERLEVEL				= WinApi.WM_USER + 431;
		private	const int	OCFBM_GETUSERLEVEL				= WinApi.WM_USER + 432;
		private	const int	OCFBM_PUTBUTTONUSERLEVEL		= WinApi.WM_USER + 433;
		private	const int	OCFBM_GETBUTTONUSERLEVEL		= WinApi.WM_USER + 434;

		private	const int	OCFBM_GETTITLE					= WinApi.WM_USER + 437;

		private	const int	OCFBM_ADDEXTENDXML				= WinApi.WM_USER + 438;

		private	const int	OCFBM_PUTBUTTONACTIONS			= WinApi.WM_USER + 439;
		private	const int	OCFBM_GETBUTTONACTIONS			= WinApi.WM_USER + 440;
		private	const int	OCFBM_PUTBUTTONLINK				= WinApi.WM_USER + 441;
		private	const int	OCFBM_GETBUTTONLINK				= WinApi.WM_USER + 442;
		private	const int	OCFBM_PUTBUTTONACTION			= WinApi.WM_USER + 443;
		private	const int	OCFBM_GETBUTTONACTION			= WinApi.WM_USER + 444;

		private	const int	OCFBM_PUTALIGNMENT				= WinApi.WM_USER + 445;
		private	const int	OCFBM_PUTBUTTON3D				= WinApi.WM_USER + 446;
		private	const int	OCFBM_PUTLEVEL3D				= WinApi.WM_USER + 447;
		private	const int	OCFBM_PUTNOFUNC					= WinApi.WM_USER + 448;
		private	const int	OCFBM_PUTNOLR					= WinApi.WM_USER + 449;
		private	const int	OCFBM_PUTBIGLR					= WinApi.WM_USER + 450;
		private	const int	OCFBM_PUTTEXTOVERPIC			= WinApi.WM_USER + 451;

		private const int	OCFBM_REDRAW					= WinApi.WM_USER + 452;

		/**********************/
		/* Event notification */

		private	const uint	OCFBNM_DOACTION					= 1;
		/// <summary>
		/// These are the Id values that OnWindowEvent switches on; they are not message codes.
		/// </summary>
		private	const uint	OCFBNM_KEYDOWN					= 2;
		private	const uint	OCFBNM_KEYUP					= 3;
		private	const uint	OCFBNM_REQUESTEXECUTE			= 4;
		private	const uint	OCFBNM_SETFOCUS					= 5;


        /// <summary>
        /// These raw message numbers are sent only by SendKeyDown and SendKeyUp, straight through
        /// WinApi.SendMessage instead of the Msg_ helpers.
        /// </summary>
        private const Int32 FORMCLUBMSG_LOWKEYDOWN =3023;
        private const Int32 FORMCLUBMSG_LOWKEYUP =3022;


		/*************************************************/
		/* Fenu Buttons' access class */

		public class TFenuButton {
			/// <summary>
			/// A proxy holds only its host and a button name, and it keeps no copy of any button
			/// state. Every property therefore asks the host again, so a value read here always
			/// reflects the native side at that moment.
			/// </summary>
			private	OCFenuBar	m_Host;
			private	string		m_ButtonName;

			internal TFenuButton(OCFenuBar aHost, string ButtonName) {
				m_Host = aHost;
				m_ButtonName = ButtonName;
			}

			public	bool	Enabled {
				get {
					// Any nonzero reply counts as true, and writes send 1 or 0. Visible,
					// TextOverPic, HoldDown and LightOn follow the same pattern.
					int	Retval = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONSTATE, m_ButtonName, 0);

					if (Retval == 0)
						return false;
					else
						return true;
				}
				set {
					m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONSTATE, m_ButtonName, value ? 1 : 0);
				}
			}

			public	bool	Visible {
				get {
					int	Retval = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONVISIBLE, m_ButtonName, 0);

					if (Retval == 0)
						return false;
					else
						return true;
				}
				set {
					m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONVISIBLE, m_ButtonName, value ? 1 : 0);
				}
			}

			public	bool	TextOverPic {
				get {
					int	Retval = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONTEXTOVERPIC, m_ButtonName, 0);

					if (Retval == 0)
						return false;
					else
						return true;
				}
				set {
					m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONTEXTOVERPIC, m_ButtonName, value ? 1 : 0);
				}
			}

			public	Color		ForeColor {
				get {
					Color	color = m_Host.Msg_GetNamedColor(OCFBM_GETBUTTONFORECOLOR, m_ButtonName, Color.FromArgb(0));
					return color;
				}
				set {
					m_Host.Msg_PutNamedColor(OCFBM_PUTBUTTONFORECOLOR, m_ButtonName, value);
				}
			}

			public	Color	BackColor {
				get {
					Color	color = m_Host.Msg_GetNamedColor(OCFBM_GETBUTTONBACKCOLOR, m_ButtonName, Color.FromArgb(0));
					return color;
				}
				set {
					m_Host.Msg_PutNamedColor(OCFBM_PUTBUTTONBACKCOLOR, m_ButtonName, value);
				}
			}

			public	bool	HoldDown {
				get {
					int	Retval = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONHOLDDOWN, m_ButtonName, 0);

					if (Retval == 0)
						return false;
					else
						return true;
				}
				set {
					m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONHOLDDOWN, m_ButtonName, value ? 1 : 0);
				}
			}

			public	string	Picture {
				get {
					// Picture, Caption and Link pass 64 as the final argument of their string
					// reads, while Actions and Action pass 2048.
					string	PicFile = m_Host.Msg_GetNamedString(OCFBM_GETBUTTONPICTURE, m_ButtonName, 64);

					return PicFile;
				}
				set {
					m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONPICTURE, m_ButtonName, value);
				}
			}

			public	bool	LightOn {
				get {
					int	Retval = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONLIGHTON , m_ButtonName, 0);

					if (Retval == 0)
						return false;
					else
						return true;
				}
				set {
					m_Host.Msg_PutNamedInt32(OCFBM_PUTBUTTONLIGHTON, m_ButtonName, value ? 1 : 0);
				}
			}
			public	string	Caption {
				get {
					string	Text = m_Host.Msg_GetNamedString(OCFBM_GETBUTTONCAPTION, m_ButtonName, 64);

					// A null reply becomes "". Text with the "Str::" prefix is treated as a
					// resource key. For example, "Str::Save" has length 9, which is more than 5,
					// so the method returns ResMap.Lookup("Save"), or "" if no entry exists. The
					// bare "Str::" has length 5 and is returned unchanged.
					if (Text == null)
						return "";

					if (Text.Length > 5 && Text.Substring(0, 5) == "Str::")
						return ResMap.Lookup(Text.Substring(5));
					else
						return Text;
				}
				set {
					m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONCAPTION, m_ButtonName, value);
				}
			}

			public	int		UserLevel {
				get {
					int	level = m_Host.Msg_GetNamedInt32(OCFBM_GETBUTTONUSERLEVEL, m_ButtonName, 0);

					return level;
				}
				set {
					m_Host.Msg_GetNamedInt32(OCFBM_PUTBUTTONUSERLEVEL, m_ButtonName, value);
				}
			}

			public	string	Actions {
				get {
					string acts = m_Host.Msg_GetNamedString(OCFBM_GETBUTTONACTIONS, m_ButtonName, 2048);

					return acts;
				}
				set {
					m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONACTIONS, m_ButtonName, value);
				}
			}

			public	string	Action {
				get {
					string act = m_Host.Msg_GetNamedString(OCFBM_GETBUTTONACTION, m_ButtonName, 2048);

					return act;
				}
				set {
					m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONACTION, m_ButtonName, value);
				}
			}

			public	string	Link {
				get {
					string link = m_Host.Msg_GetNamedString(OCFBM_GETBUTTONLINK, m_ButtonName, 64);

					return link;
				}
				set {
					m_Host.Msg_PutNamedString(OCFBM_PUTBUTTONLINK, m_ButtonName, value);
				}
			}
		}

		/*************************************************/
		/* Fenu Buttons' Zone access class */

		public class TFenuButtonZone {
			private OCFenuBar	m_Host;

			internal TFenuButtonZone(OCFenuBar aHost) {
				m_Host = aHost;
			}

			public	 TFenuButton this [string Name] {
				get {
					// Each access builds a fresh proxy and checks nothing about the name. Two
					// proxies for the same name are interchangeable because neither holds any
					// state.
					return new TFenuButton(m_Host, Name);
				}
			}
		}

		/*************************************************/
		/* Member variable */

		private	int					m_NumOfButton		= 8;
		/// <summary>
		/// The property getters return these cached fields without asking the native side, and
		/// OnHandleCreated sends them again.
		/// </summary>
		private	TFenuButtonZone		m_FenuButton;
		private	string				m_FenuXML;
		private	string				m_GroupName;
		private	string				m_RootFenu;
		private	bool				m_KeyPreview;
		/// <summary>
		/// The starting level is 99. That value, like the starting 8 buttons, is sent on handle
		/// creation even if no one ever sets it.
		/// </summary>
		private	int					m_UserLevel			= 99;

		// Hook Touch Panel message 
		private	bool				m_bHookTouch		= false;

		/*************************************************/
		/* Constructor */
		public	OCFenuBar() : base("WC_OCFENU") {
			// The control creates a single zone object, and the Button property returns that same
			// object every time.
			m_FenuButton = new TFenuButtonZone(this);
		}

		/*************************************************/
		/* Member Function */

		/* Control be created */
		override protected void OnHandleCreated(EventArgs e) {
			// The base call runs first so the handle exists before anything is sent. Setters only
			// send a message, so any value set before this point reaches the native window here.
			// Write-only settings such as Alignment, Button3D or Level3D have no field and are not
			// replayed.
			base.OnHandleCreated(e);

			/* Init member function */
			Msg_PutString(OCFBM_PUTFENUXML, m_FenuXML);
			Msg_PutString(OCFBM_PUTGROUPNAME, m_GroupName);	
			Msg_PutString(OCFBM_PUTROOTFENU, m_RootFenu);	
			Msg_PutInt32(OCFBM_PUTNUMOFBUTTON, m_NumOfButton);	
			Msg_PutInt32(OCFBM_PUTKEYPREVIEW, m_KeyPreview ? 1 : 0);	
			Msg_PutInt32(OCFBM_PUTUSERLEVEL, m_UserLevel);
        }

		override protected void OnBindingContextChanged(EventArgs e) {
			base.OnBindingContextChanged (e);
			// The subscription happens only the first time the top-level control is a Form. The
			// flag stops later binding-context changes from adding FormLoadHandler again. If no
			// Form is present yet, the flag stays false and the next change tries again.
			if ( !m_bHookTouch)
			{ 
				System.Windows.Forms.Control	ctl = TopLevelControl;
				if (ctl is Form)
				{				
					((Form) ctl).Load += new EventHandler(FormLoadHandler);
					m_bHookTouch = true;
				}
			}			
		}

        private void FormLoadHandler(Object sender, EventArgs e)  
		{
			// The handler removes itself on the first Load, so it runs only once. A newly built
			// EventHandler matches the subscribed one because delegate equality compares target
			// and method.
			System.Windows.Forms.Control	ctl = TopLevelControl;
			if (ctl is Form)
			{				
				((Form) ctl).Load -= new EventHandler(FormLoadHandler); 
			}
		}
	

		/* Event Processor */

		public	delegate void DoActionEventHandler(object sender, ActionEventArgs e);
		public event DoActionEventHandler DoAction;

		override protected void OnWindowEvent(uint Id, IntPtr Param) {
			switch (Id) {
			case OCFBNM_DOACTION	:
				if (DoAction != null) {
					// Param is read as a pointer to a UTF-16 string, and it is read only when
					// DoAction has subscribers.
					string	DoActionParam = Marshal.PtrToStringUni(Param);
					DoAction(this, new ActionEventArgs(DoActionParam));
				}
										break;

			case OCFBNM_KEYDOWN		:
				// The key code arrives directly in Param. The code calls base.OnKeyDown and
				// base.OnKeyUp rather than this class's empty overrides, so key handling runs only
				// for keys reported through these notifications.
				base.OnKeyDown(new KeyEventArgs((Keys)(Param.ToInt32())));
										break;

			case OCFBNM_KEYUP		:
				base.OnKeyUp(new KeyEventArgs((Keys)(Param.ToInt32())));
										break;

			case OCFBNM_REQUESTEXECUTE	:
										// This notification is accepted and ignored.
										break;

			case OCFBNM_SETFOCUS		:
										/* jump to GetFocus event too */
										OnGotFocus(null);
										break;
			}
		}

		/// <summary>
		/// These overrides are left empty so keys arriving by the base's normal route are dropped.
		/// OnWindowEvent reaches the base versions directly instead.
		/// </summary>
		override protected void OnKeyDown(KeyEventArgs e) {
		}

		override protected void OnKeyUp(KeyEventArgs e) {
		}

		public	int NumOfButton {
			get {
				return m_NumOfButton;
			}
			set {
				// Assigning the value already held sends nothing. Each cached setter here and
				// below does the same; for strings this uses value equality.
				if (m_NumOfButton == value)
					return;

				m_NumOfButton = value;
				Msg_PutInt32(OCFBM_PUTNUMOFBUTTON, m_NumOfButton);
			}
		}

		public	bool KeyPreview {
			get {
				return m_KeyPreview;
			}
			set {
				if (m_KeyPreview == value)
					return;

				m_KeyPreview = value;
				Msg_PutInt32(OCFBM_PUTKEYPREVIEW, (value ? 1 : 0));
			}
		}

		public	string FenuXML {
			get {
				return m_FenuXML;
			}
			set {
				if (m_FenuXML == value)
					return;

				m_FenuXML = value;
				Msg_PutString(OCFBM_PUTFENUXML, m_FenuXML);
			}
		}

		public	string GroupName {
			get {
				return m_GroupName;
			}
			set {
				if (m_GroupName == value)
					return;

				m_GroupName = value;
				Msg_PutString(OCFBM_PUTGROUPNAME, m_GroupName);
			}
		}

		public	string RootFenu {
			get {
				return m_RootFenu;
			}
			set {
				if (m_RootFenu == value)
					return;

				m_RootFenu = value;
				Msg_PutString(OCFBM_PUTROOTFENU, m_RootFenu);
			}
		}

		public	string ActiveFenu {
			get {
				// This value is not cached, so each read queries the native window again.
				return Msg_GetString(OCFBM_GETACTIVEFENU, 64);
			}
		}

		public	int Alignment {
			set {
				// Values outside 1 to 9 are ignored without notice. The property has no getter, so
				// the value sent cannot be read back.
				if (value < 1 || value > 9)
					return;

				Msg_PutInt32(OCFBM_PUTALIGNMENT, value);
			}
		}

		public	bool Button3D {
			set {
				Msg_PutBoolean(OCFBM_PUTBUTTON3D, value);
			}
		}

		public	int Level3D {
			set {
				// Values outside 1 to 20 are ignored without notice.
				if (value < 1 || value > 20)
					return;

				Msg_PutInt32(OCFBM_PUTLEVEL3D, value);
			}
		}

		public	bool NoFunc {
			set {
				Msg_PutBoolean(OCFBM_PUTNOFUNC, value);
			}
		}

		public	bool NoLR {
			set {
				Msg_PutBoolean(OCFBM_PUTNOLR, value);
			}
		}

		public	bool BigLR {
			set {
				Msg_PutBoolean(OCFBM_PUTBIGLR, value);
			}
		}

		public	bool TextOverPic {
			set {
				Msg_PutBoolean(OCFBM_PUTTEXTOVERPIC, value);
			}
		}

		public void LinkTo(string FenuName) {
			Msg_ExecuteAction(OCFBM_LINKTO, FenuName);
		}


		/* Button property */

		public 	TFenuButtonZone Button {
			get {
				return m_FenuButton;
			}
		}

		/* User Level */

		public	int UserLevel {
			get {
				return m_UserLevel;
			}
			set {
				if (m_UserLevel == value)
					return;

				m_UserLevel = value;
				Msg_PutInt32(OCFBM_PUTUSERLEVEL, m_UserLevel);
			}
		}

		/* Add attach .extend.xml file */
		public void AddAttachXML(string FileName) {
			// This sends the same code as addExtendFenu with 0, so it matches
			// addExtendFenu(FileName, false).
			Msg_PutNamedInt32(OCFBM_ADDEXTENDXML, FileName, 0);
		}

		public void addExtendFenu(string FileName, bool isModisy) {
			Msg_PutNamedInt32(OCFBM_ADDEXTENDXML, FileName, isModisy ? 1 : 0);
		}

		/* Title access */

		public string getTitle(string XMLName) {
			// The title is read for the named XML and then resolved with the same null and "Str::"
			// rules as TFenuButton.Caption.
			string Text = Msg_GetNamedString(OCFBM_GETTITLE, XMLName, 64);

			if (Text == null)
				return "";

			if (Text.Length > 5 && Text.Substring(0, 5) == "Str::")
				return ResMap.Lookup(Text.Substring(5));
			else
				return Text;
		}

		public void CopyBtn(string srcBtnName, string desFenuName, int nDesPos) {
			// This call goes through OcUser with the raw Handle rather than through a message
			// code.
			OcUser.OCFenubar_CopyBtn(Handle, srcBtnName, desFenuName, nDesPos);
		}

		/* ReDraw */

		public	void	ReDraw() {
			Msg_ExecuteAction(OCFBM_REDRAW);
		}

        public void SendKeyDown(Keys Key)
        {
            // Nothing is sent while the handle is zero. Otherwise the key code travels in wParam,
            // lParam is zero, and SendMessage waits for the window to process the message.
            if (this.Handle.Equals(System.IntPtr.Zero))
                return;

            WinApi.SendMessage(Handle, FORMCLUBMSG_LOWKEYDOWN, new System.IntPtr((int)Key), System.IntPtr.Zero);
        }

        public void SendKeyUp(Keys Key)
        {

            if (this.Handle.Equals(System.IntPtr.Zero))
                return;

            WinApi.SendMessage(Handle, FORMCLUBMSG_LOWKEYUP, new System.IntPtr((int)Key), System.IntPtr.Zero);
        }

    }

}
