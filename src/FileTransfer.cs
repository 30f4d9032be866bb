/*
 * Wraps a native file transfer whose actual work is done by an override of MultiTCPFileTransfer.
 * Start builds the two private callbacks, calls the override, and keeps the callbacks only when
 * the override returns 0. RequestUpdateProgress and StoppedCallback turn those callbacks into the
 * public EventUpdate and EventStopped events. The base class's own MultiTCPFileTransfer always
 * returns 0, so on the base Start simply reports success.
 */
using System;
using OpenNETCF.Windows.Forms;

namespace Calleno.OpenCNC {
	public abstract class FileTransfer {
		protected delegate void		OCAPITCPFileTransferStoppedEventHandler(ushort nErrorNum);
		protected delegate void		OCAPITCPFileTransferUpdateProgress(int nCurrent, int nTotal);

		public FileTransfer() {
			m_lpLinkHandle	= (System.IntPtr)0;
		}

		public	FileTransfer(System.IntPtr	lpLinkHandle) {
			m_lpLinkHandle = lpLinkHandle;
		}

		protected	System.IntPtr					m_lpLinkHandle;

		protected	OCAPITCPFileTransferUpdateProgress	m_UpdateHandle;
		protected	OCAPITCPFileTransferStoppedEventHandler	m_StoppedHandle;

		public event	OcApiTCP.FileTransferUpdateProgress	EventUpdate;
		public event	OcApiTCP.FileTransferStoppedEventHandler	EventStopped;

		public bool Start (string LocalFileName, string DestFileName)
		{	
			// The delegates are stored in protected fields before the call so the override can
			// hand them on, and so they stay referenced while the transfer runs.
			m_StoppedHandle		= new OCAPITCPFileTransferStoppedEventHandler(StoppedCallback);
			m_UpdateHandle		= new OCAPITCPFileTransferUpdateProgress(RequestUpdateProgress);

			int	RetVal = MultiTCPFileTransfer(LocalFileName,DestFileName);
			if ( RetVal!=0)
			{	
				m_StoppedHandle =null;
				m_UpdateHandle =null;
				return false;
			}
			else
				return true;
		}

		protected	virtual	int MultiTCPFileTransfer(string szLocalFileName, string szRemoteFileName) {
			return 0;
		}

		void RequestUpdateProgress(int nCurrent, int	nTotal) {
			if (EventUpdate !=null)
				EventUpdate(nCurrent,nTotal);
		}

		void StoppedCallback(UInt16 nErrorNum) {
			if (EventStopped != null) {
				// The raw ushort is cast to TErrorCode. A subscriber's exception is caught and
				// shown in a message box, so it never travels back to whoever invoked the
				// callback.
				try {
					EventStopped((OcApiTCP.TErrorCode)nErrorNum);
				} catch (Exception e) {
					System.Windows.Forms.MessageBox.Show(string.Format("Unhandled exception caugth by FileTransfer.EventStopped\n\nSource: {0}\n\nMessage: {1}",
																e.StackTrace, e.Message), "Error");
				}
			}
		}
	}
}
