/*
 * Repeatedly removes pending WM_KEYFIRST through 0x0101 key messages from the thread's queue,
 * discarding queued keystrokes.
 */
using System;
using OpenNETCF.Windows.Forms;

namespace Calleno.OpenCNC {


public class MessageProc
{
	public static void ClearKeyDnUpEvent()
	{
		bool bGet2Message;
		LPMSG lpMsg;

		for (;;)
		{
			bGet2Message = WinApi.PeekMessage( out lpMsg, 	IntPtr.Zero, WinApi.WM_KEYFIRST, 
																0x0101, WinApi.PM_REMOVE );

			if (!bGet2Message)
				break;
		}
	}
}	

}
