/*
 * Declares OCAPI.dll exports, bound by ordinal, for adding, connecting, checking and removing TCP
 * link handles and for a remote key lookup. The helper then rebuilds a string from consecutive
 * integer values read over a link. Each value holds up to four UTF-8 bytes, low byte first.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calleno.OpenCNC
{
    static public class RemoteOcApi
    {
        /// <summary>
        /// On return the link handle comes back through lpLinkHandle, and the other link calls take
        /// that handle.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#1901", CharSet = CharSet.Unicode)]
        public static extern int MULTITCPAddLink(
            String IP,
            out System.IntPtr lpLinkHandle,
            uint timeout);

        [DllImport("OCAPI.dll", EntryPoint = "#1902")]
        public static extern int MULTITCPRemoveLink(
            System.IntPtr lpLinkHandle);

        [DllImport("OCAPI.dll", EntryPoint = "#1903")]
        public static extern int MULTITCPisHandleExit(
            System.IntPtr lpLinkHandle);

        [DllImport("OCAPI.dll", EntryPoint = "#1904", CharSet = CharSet.Unicode)]
        public static extern int MultiTCPConnect(
            System.IntPtr lpLinkHandle,
            string IP);

        [DllImport("OCAPI.dll", EntryPoint = "#1905")]
        public static extern int MultiTCPDisconnect(
            System.IntPtr lpLinkHandle);

        [DllImport("OCAPI.dll", EntryPoint = "#1906")]
        public static extern int MultiTCPIsConnected(
            System.IntPtr lpLinkHandle,
            ref bool isConnected);

        /// <summary>
        /// Same as MULTITCPAddLink with an extra szInternalKey string.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#1907", CharSet = CharSet.Unicode)]
        public static extern int MULTITCPAddLinkEx(
            String IP,
            out System.IntPtr lpLinkHandle,
            uint timeout,
            string szInternalKey);

        /// <summary>
        /// The result is written into lpBuffer, and nLength gives the room the caller allocated.
        /// </summary>
        [DllImport("OCAPI.dll", EntryPoint = "#1228", CharSet = CharSet.Unicode)]
        public static extern int MultiTCPResMgr_RemoteLookup(
            System.IntPtr lpLinkHandle,
            string lpszKey,
            StringBuilder lpBuffer,
            int nLength);

        //共用function
        public static string MultiTCPCncLoadStringExt(
            System.IntPtr lpLinkHandle,
            int nSrc,
            int nNo)
        {
            // Collects bytes across values until the first zero byte; nNo advances once per value
            // read.
            List<byte> buffer = new List<byte>();

            byte[] bytes = new byte[4];
            bool end = false;
            int iValue = 0;
            for (; !end; ++nNo) // 迴圈至讀到0或空字元為止
            {
                // For an nSrc other than 0, 1 or 2, iValue stays 0, so the first byte is zero and
                // the result is the empty string.
                switch (nSrc)
                {
                    case 0: // strvar
                        iValue = CKrnlAPI.MultiTCPRegistryGetValue(lpLinkHandle, nNo);
                        break;

                    case 1: // dump
                        iValue = Convert.ToInt32(RemoteCnc.GlobalVar.Dump(lpLinkHandle, nNo, 1)[0]);
                        break;

                    case 2: // R Register
                        iValue = CKrnlAPI.MultiTCPLgcGetRRegister(lpLinkHandle, nNo);
                        break;
                }
                // Splits iValue low byte first: 0x00434241 gives 0x41, 0x42, 0x43, then 0x00,
                // which stops the loop after three bytes.
                bytes[0] = (byte)(iValue & 0x0000ff);
                bytes[1] = (byte)((iValue & 0x00ff00) / 256);
                bytes[2] = (byte)((iValue & 0xff0000) / 256 / 256);
                // Mixing int with the uint mask widens to long, so a negative iValue still yields
                // its top byte as 0 to 255.
                bytes[3] = (byte)((iValue & 0xff000000) / 256 / 256 / 256);

                // 逐個byte檢查是否為0
                for (int i = 0; i < 4; ++i)
                {
                    if (bytes[i] != 0)
                    {
                        buffer.Add(bytes[i]);
                    }
                    else
                    {
                        // Bytes after the zero are dropped, even those left in the same value.
                        end = true;
                        break;
                    }
                }
            }

            byte[] arrByte = new byte[buffer.Count];
            buffer.CopyTo(arrByte);

            // The collected bytes are decoded as UTF-8 into UTF-16 characters, so a character may
            // span two source values.
            byte[] retBuffer = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, arrByte);
            int Count = Encoding.Unicode.GetCharCount(retBuffer, 0, retBuffer.Length);
            char[] arr = new char[Count];
            Encoding.Unicode.GetChars(retBuffer, 0, retBuffer.Length, arr, 0);


            return new string(arr);
        }
    }
}
