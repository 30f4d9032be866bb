// Stands in for OpenNETCF's LPMSG: the Win32 MSG layout that the coredll stand-in's PeekMessageW fills.
using System;

namespace OpenNETCF.Windows.Forms
{
    public struct LPMSG
    {
        public IntPtr hwnd;
        public uint message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        public int pt_x;
        public int pt_y;
    }
}
