/*
 * Converts between managed values and flat unmanaged buffers passed to and from native code,
 * reading and writing every field at hand-computed byte offsets through Marshal calls. A caller
 * sizes a block with the matching SizeOf… member and gets it from AllocHGlobal, which returns
 * zero-filled memory. It then fills the block with a …ToPtr writer, or hands a reply block to a
 * PtrTo… reader, and frees it with FreeHGlobal, or with FreeVariant for variant blocks. Reply
 * readers named after an OCK call usually start from an int status at offset 0 and return it;
 * array replies add an element count at offset 4 and records from offset 8. Record helpers such as
 * PtrToTOcVariant, PtrToWorkpieceFrame and PtrToAlarmInfo are shared by wrappers that only add
 * those leading ints.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using VARENUM = System.Runtime.InteropServices.VarEnum;
using System.Xml.Serialization;
using System.IO;


namespace Calleno.OpenCNC
{
    /// <summary>
    /// Holds no fields, only static members, so each call depends solely on its arguments and the
    /// memory they point at; nothing is kept between calls.
    /// </summary>
    public class JMarshal
    {
        /// <summary>
        /// Gets uBytes from LocalAlloc with the fixed, zero-initialised flags, so every byte of a
        /// new block reads 0 until written; several writers below copy strings without a terminator
        /// and end cleanly only because of that. A zero handle becomes OutOfMemoryException, so
        /// this never returns IntPtr.Zero. Release the block with FreeHGlobal.
        /// </summary>
        public static IntPtr AllocHGlobal(int uBytes)
        {
            IntPtr pBuf;
            try
            {
                pBuf = WinApi.LocalAlloc(0x40, uBytes); // LMEM_FIXED | LMEM_ZEROINIT

                if (pBuf.Equals(IntPtr.Zero))
                    throw new OutOfMemoryException();
            }
            catch
            {
                throw;
            }
            return pBuf;
        }

        /// <summary>
        /// Frees a block from AllocHGlobal or ReAllocHGlobal. Only the block itself is released: a
        /// BSTR whose pointer was stored inside it stays allocated, which is why variant blocks go
        /// through FreeVariant instead.
        /// </summary>
        public static void FreeHGlobal(IntPtr hLocal)
        {
            WinApi.LocalFree(hLocal);
        }

        /// <summary>
        /// Resizes a block with the moveable flag, which lets the system move it, so the returned
        /// pointer must replace hLocal in every later call. The result comes back without the zero
        /// check AllocHGlobal makes, so the caller has to test it.
        /// </summary>
        public static IntPtr ReAllocHGlobal(IntPtr hLocal, int uBytes)
        {
            return WinApi.LocalReAlloc(hLocal, uBytes, 2); // LMEM_MOVEABLE
        }

        /// <summary>
        /// 16 bytes per record: an Int16 type tag at offset 0, unused bytes up to offset 8, then an
        /// 8-byte payload holding an int or a double. PtrToTOcVariant and TOcVariantToPtr repeat
        /// this stride as local constants, so all three must change together.
        /// </summary>
        public static int SizeOfTOcVariant
        {
            get { return 2 * sizeof(int) + 8; } // sizeof(OCMarshaling.pas::TOcVariant)
        }

        /// <summary>
        /// Copies s into a new block as UTF-16 with a trailing null char: for "AB" it allocates 6
        /// bytes, copies 4, and the last 2 stay zero from the allocation. A null or empty string
        /// gives a 2-byte block holding just the terminator; free the result with FreeHGlobal.
        /// </summary>
        public static IntPtr StringToHGlobal(string s)
        {
            int nBufLength = (s == null ? 0 : s.Length);
            IntPtr pBuf = AllocHGlobal((nBufLength + 1) * sizeof(char));
            if (pBuf.Equals(IntPtr.Zero))
                throw new OutOfMemoryException();
            // The copy is skipped for an empty string; the terminator is never written here and
            // comes from the zero-filled allocation.
            if (nBufLength > 0)
                Marshal.Copy(s.ToCharArray(), 0, pBuf, nBufLength);
            return pBuf;
        }

        // [Duty]
        public static void PtrToTOcVariant(IntPtr source, object[] destination, int length)
        {
            // Decodes length consecutive 16-byte records into destination, which must already have
            // at least length slots. The Int16 tag at each record start picks the result: tag 1
            // boxes the int at offset 8, tag 2 boxes the double at offset 8, and any other tag, 0
            // included, stores a Vacant. For i = 2 the tag is read at byte 32 and the payload at
            // byte 40.
            const int SIZEOF_INT = sizeof(int);
            const int SIZEOF_TOCVARIANT = 2 * SIZEOF_INT + 8;
            const short OCVAR_INT = 1;
            const short OCVAR_DOUBLE = 2;
            int i;
            // Marshal has no double reader, so each payload is copied through this one-slot array,
            // reused for every record.
            double[] dblVariants = new double[1];   // Each double takes 8 bytes.
            for (i = 0; i < length; i++)
            {
                switch ((Int16)Marshal.ReadInt16(source, SIZEOF_TOCVARIANT * i))
                {
                    case OCVAR_INT:
                        destination[i] = (int)Marshal.ReadInt32(source, SIZEOF_TOCVARIANT * i + 2 * SIZEOF_INT);
                        break;
                    case OCVAR_DOUBLE:
                        Marshal.Copy(new IntPtr(source.ToInt64() + SIZEOF_TOCVARIANT * i + 2 * SIZEOF_INT), dblVariants, 0, 1);
                        destination[i] = (double)dblVariants[0];
                        break;
                    default:
                        destination[i] = new Vacant();
                        break;
                }
            }
        }

        // [Duty]
        public static void TOcVariantToPtr(object[] source, IntPtr destination, int length)
        {
            // Encodes length objects from source into 16-byte records at destination, the inverse
            // of PtrToTOcVariant: a boxed int gets tag 1 and its value at offset 8, a boxed double
            // gets tag 2 and its 8 bytes at offset 8, and anything else, null included, gets tag
            // 0. Bytes 2 to 7, and the payload of a tag-0 record, keep what the buffer held, which
            // is zero in a fresh AllocHGlobal block.
            const int SIZEOF_INT = sizeof(int);
            const int SIZEOF_TOCVARIANT = 2 * SIZEOF_INT + 8;
            const short OCVAR_EMPTY = 0;
            const short OCVAR_INT = 1;
            const short OCVAR_DOUBLE = 2;
            double[] dblVariants = new double[1];   // Each double takes 8 bytes.
            for (int i = 0; i < length; i++)
            {
                // The is tests match the exact boxed type: a boxed long, short or float is neither
                // int nor double and is written with the empty tag.
                if (source[i] is int)
                {
                    Marshal.WriteInt16(destination, SIZEOF_TOCVARIANT * i, OCVAR_INT);
                    Marshal.WriteInt32(destination, SIZEOF_TOCVARIANT * i + 2 * SIZEOF_INT, (int)source[i]);
                }
                else if (source[i] is double)
                {
                    Marshal.WriteInt16(destination, SIZEOF_TOCVARIANT * i, OCVAR_DOUBLE);
                    dblVariants[0] = (double)source[i];
                    Marshal.Copy(dblVariants, 0, new IntPtr(destination.ToInt64() + SIZEOF_TOCVARIANT * i + 2 * SIZEOF_INT), 1);
                }
                else
                {
                    Marshal.WriteInt16(destination, SIZEOF_TOCVARIANT * i, OCVAR_EMPTY);
                }
            }
        }

        // [Duty]
        public static int ColorToCOLORREF(System.Drawing.Color clr)
        {
            // Reorders the 0xAARRGGBB value from ToArgb into 0x00BBGGRR and drops alpha:
            // Color.FromArgb(255, 0x12, 0x34, 0x56) becomes 0x563412.
            int nArgb = clr.ToArgb();
            // Each & 0xff removes the sign bits that the arithmetic shift carries down from an
            // opaque colour's negative ARGB value, so the result is never negative.
            return ((nArgb >> 16 & 0xff) + ((nArgb >> 8 & 0xff) << 8) + ((nArgb & 0xff) << 16));
        }

        /// <summary>
        /// 92 bytes: five ints, eight single-byte fields and a 32-character UTF-16 face name, at
        /// the offsets FontToPtr writes.
        /// </summary>
        public static int SizeOfFont
        {
            get { return 5 * sizeof(int) + 8 * sizeof(byte) + 32 * sizeof(char); }
            // sizeof(OCMarshaling.pas::TOcFont)
        }

        // [Duty]
        private static int PointToHeight(double dblPoint)
        {
            // Turns a point size into a pixel height for the screen's vertical DPI, rounding half
            // up: the sum is (pt × dpi + 36) / 72, scaled by 10000 so fractional points keep
            // precision. For 9 pt at 96 dpi, 9 × 10000 × 96 = 8,640,000; adding 360,000 gives
            // 9,000,000; dividing by 720,000 gives 12.5, which is truncated to 12 and returned as
            // -12.
            IntPtr screen = WinApi.GetDC(IntPtr.Zero);
            double point = dblPoint * 10000 * WinApi.GetDeviceCaps(screen, 90); // LOGPIXELSY
            // The screen DC is only needed for the DPI value, so it is released straight away,
            // before the arithmetic.
            WinApi.ReleaseDC(IntPtr.Zero, screen);
            int value = (int)((point + 360000) / 720000);
            // A size that rounds to zero, such as 0 pt, is lifted to 1, so the result is always -1
            // or lower.
            value = value <= 0 ? 1 : value;
            return -value;
        }

        // [Duty]
        public static void FontToPtr(System.Drawing.Font source, IntPtr destination)
        {
            // Fills a SizeOfFont-byte record from a managed Font: the first int is PointToHeight
            // of the size, ints 1 to 3 are zero, and int 4 is 700 when bold and 400 otherwise. The
            // next three bytes are 1 or 0 for italic, underline and strikeout, the fourth byte is
            // fixed at 1 and the last four are zero. The face name starts at byte 28.
            const int SIZEOF_INT = sizeof(int);
            const int SIZEOF_BYTE = sizeof(byte);
            Marshal.WriteInt32(destination, PointToHeight(source.Size));
            Marshal.WriteInt32(destination, SIZEOF_INT, 0);
            Marshal.WriteInt32(destination, 2 * SIZEOF_INT, 0);
            Marshal.WriteInt32(destination, 3 * SIZEOF_INT, 0);
            Marshal.WriteInt32(destination, 4 * SIZEOF_INT, (source.Style & FontStyle.Bold) == FontStyle.Bold ? 700 : 400);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT, (source.Style & FontStyle.Italic) == FontStyle.Italic ? (byte)1 : (byte)0);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 1 * SIZEOF_BYTE, (source.Style & FontStyle.Underline) == FontStyle.Underline ? (byte)1 : (byte)0);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 2 * SIZEOF_BYTE, (source.Style & FontStyle.Strikeout) == FontStyle.Strikeout ? (byte)1 : (byte)0);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 3 * SIZEOF_BYTE, (byte)1);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 4 * SIZEOF_BYTE, (byte)0);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 5 * SIZEOF_BYTE, (byte)0);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 6 * SIZEOF_BYTE, (byte)0);
            Marshal.WriteByte(destination, 5 * SIZEOF_INT + 7 * SIZEOF_BYTE, (byte)0);
            // Only Name.Length chars are copied and no null is written, so the name ends correctly
            // only in a zero-filled block and must be shorter than 32 characters to fit the
            // 64-byte slot.
            Marshal.Copy(source.Name.ToCharArray(), 0, new IntPtr(destination.ToInt64() + 5 * SIZEOF_INT + 8 * SIZEOF_BYTE), source.Name.Length);
        }

        /// <summary>
        /// 16 bytes: a VARTYPE word, three reserved words and an 8-byte value, matching the offsets
        /// PtrToVariant and VariantToPtr use (type at 0, value at 8).
        /// </summary>
        public static int SizeOfVariant
        {
            get { return 4 * sizeof(Int16) + 8; } // sizeof(OCMarshaling.pas::TVariant)
        }

        /// <summary>
        /// Returns a zero-filled SizeOfVariant block set to VT_EMPTY by VariantInit; pair each call
        /// with FreeVariant so that a string stored later is released.
        /// </summary>
        public static IntPtr AllocVariant()
        {
            IntPtr pBuf = AllocHGlobal(SizeOfVariant);
            if (pBuf == IntPtr.Zero)
                return IntPtr.Zero;

            WinApi.VariantInit(pBuf);
            return pBuf;
        }

        public static void FreeVariant(IntPtr pBuf)
        {
            // VariantClear runs before the block is freed because it releases a VT_BSTR the
            // variant owns; after FreeHGlobal the block could no longer be read.
            WinApi.VariantClear(pBuf);
            FreeHGlobal(pBuf);
        }

        /// <summary>
        /// Decodes the variant at source into destination by its VARTYPE word: VT_I4 gives a boxed
        /// int, VT_R8 a boxed double and VT_BSTR a string, each read from offset 8. Every other
        /// VARTYPE, and a BSTR pointer of zero, gives a Vacant, so by-reference, array and other
        /// scalar types are not decoded.
        /// </summary>
        public static void PtrToVariant(IntPtr source, ref Object destination)
        {
            double[] dblVariants = new double[1];   // Each double takes 8 bytes.
            Int16 n16VarType = Marshal.ReadInt16(source);
            switch ((VARENUM)n16VarType)
            {
                case VARENUM.VT_I4:
                    destination = (int)Marshal.ReadInt32(source, sizeof(int) * 2);
                    break;
                case VARENUM.VT_R8:
                    Marshal.Copy(new IntPtr(source.ToInt64() + sizeof(int) * 2), dblVariants, 0, 1);
                    destination = (double)dblVariants[0];
                    break;
                case VARENUM.VT_BSTR:
                    // The string is read up to its first null char into a new managed string; the
                    // BSTR itself stays owned by the variant and is not freed here.
                    int lpBstrVal = (int)Marshal.ReadInt32(source, sizeof(int) * 2);
                    if (lpBstrVal != 0)
                        destination = (string)Marshal.PtrToStringUni(new IntPtr(lpBstrVal));
                    else
                        destination = new Vacant();
                    break;
                default:
                    destination = new Vacant();
                    break;
            }
        } // PtrToVariant

        /// <summary>
        /// Encodes an int, double or string into the variant at destination, the inverse of
        /// PtrToVariant; any other object, null included, sets only VT_EMPTY and leaves the value
        /// bytes as they were.
        /// </summary>
        public static void VariantToPtr(Object source, IntPtr destination)
        {
            double[] dblVariants = new double[1];   // Each double takes 8 bytes.
            if (source is int)
            {
                Marshal.WriteInt16(destination, 0, (Int16)VARENUM.VT_I4);
                Marshal.WriteInt32(destination, sizeof(int) * 2, (int)source);
            }
            else if (source is double)
            {
                Marshal.WriteInt16(destination, 0, (Int16)VARENUM.VT_R8);
                dblVariants[0] = (double)source;
                Marshal.Copy(dblVariants, 0, new IntPtr(destination.ToInt64() + sizeof(int) * 2), 1);
            }
            else if (source is string)
            {
                Marshal.WriteInt16(destination, 0, (Int16)VARENUM.VT_BSTR);
                // SysAllocString makes a new BSTR copy of the string; the variant owns it from
                // here, and FreeVariant releases it through VariantClear.
                IntPtr pbstrVal = WinApi.SysAllocString((string)source);
                Marshal.WriteInt32(destination, sizeof(int) * 2, pbstrVal.ToInt32());
            }
            else
            {
                Marshal.WriteInt16(destination, 0, (Int16)VARENUM.VT_EMPTY);
            }
        } // VariantToPtr

        /// <summary>
        /// A frame number int, then one workpiece frame: 4 + 328 = 332 bytes, the layout that
        /// In_OCK_NcPutWorkpieceZeroParamsToPtr writes.
        /// </summary>
        public static int SizeOfIn_OCK_NcPutWorkpieceZeroParams()
        {
            return Marshal.SizeOf(typeof(int)) + SizeOfWorkpieceFrame;
        }

        /// <summary>
        /// Status and count ints, then room for one 328-byte frame: 336 bytes.
        /// </summary>
        public static int SizeOfOut_OCK_NcGetWorkpieceZeroParams()
        {
            return Marshal.SizeOf(typeof(int)) * 2 + SizeOfWorkpieceFrame;
        }

        /// <summary>
        /// A status int followed directly by one frame, with no count: 332 bytes, as
        /// PtrToOut_OCK_NcGetExternWorkpieceZeroParams reads.
        /// </summary>
        public static int SizeOfOut_OCK_NcGetExternWorkpieceZeroParams()
        {
            return Marshal.SizeOf(typeof(int)) + SizeOfWorkpieceFrame;
        }

        /// <summary>
        /// Reads the status at 0 and the frame count at 4, then the frames from 8. A count of zero
        /// or less, or above nLength, returns 1 before lpRet is touched, so the caller keeps its
        /// old array. A native status of 1 returns the same value, so the caller cannot tell the
        /// two cases apart.
        /// </summary>
        public static int PtrToOut_OCK_NcGetWorkpieceZeroParams(IntPtr source, ref TWorkpieceFrame[] lpRet, int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            // lpRet is replaced by a new array sized to the returned count, which may be shorter
            // than nLength.
            lpRet = new TWorkpieceFrame[nReturnArrayLength];
            PtrToWorkpieceFrame(new IntPtr(source.ToInt64() + sizeOfInt * 2), lpRet, nReturnArrayLength);
            return hr;
        }

        /// <summary>
        /// Reads the status at 0 and a single frame at 4, which is decoded by the array helper
        /// through a one-element array and copied into lpRet; nothing is validated.
        /// </summary>
        public static int PtrToOut_OCK_NcGetExternWorkpieceZeroParams(IntPtr source, ref TWorkpieceFrame lpRet)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            TWorkpieceFrame[] wframe = new TWorkpieceFrame[1];
            PtrToWorkpieceFrame(new IntPtr(source.ToInt64() + sizeOfInt), wframe, 1);
            lpRet = wframe[0];

            return hr;
        }

        /// <summary>
        /// Writes nNo at 0 and source at 4 through the array writer; destination must span
        /// SizeOfIn_OCK_NcPutWorkpieceZeroParams bytes.
        /// </summary>
        public static void In_OCK_NcPutWorkpieceZeroParamsToPtr(int nNo, TWorkpieceFrame source, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, nNo);
            TWorkpieceFrame[] wframe = new TWorkpieceFrame[1];
            wframe[0] = source;
            WorkpieceFrameToPtr(wframe, new IntPtr(destination.ToInt64() + sizeOfInt), 1);
        }

        /// <summary>
        /// Fixed at 72 bytes: a mask, a length and 16 value slots, so the nLength passed to
        /// In_OCK_NcPutRelativePositionToPtr must be 16 or less to stay inside it.
        /// </summary>
        public static int SizeOfIn_OCK_NcPutRelativePosition
        {
            get
            {
                return Marshal.SizeOf(typeof(int)) *
                       18;
                // length + maskArray
            }
        }

        // Note: you have to pre-allocate a buffer "TNcRelPosInputParam" for destination.
        public static void In_OCK_NcPutRelativePositionToPtr(int mask, int nLength, int[] source, IntPtr destination)
        {
            // Writes mask at 0 and nLength at 4, then source[i] at 4 × (i + 2): axis 0 at byte 8,
            // axis 3 at byte 20. source needs at least nLength entries.
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, mask);
            Marshal.WriteInt32(destination, sizeOfInt, nLength);
            for (int i = 0; i < nLength; i++) // Go through Axis count.
            {
                Marshal.WriteInt32(destination, sizeOfInt * (i + 2), source[i]);
            }
        }

        /// <summary>
        /// Status and count ints, then nLength doubles: for nLength = 6 that is 8 + 48 = 56 bytes.
        /// </summary>
        public static int SizeOfOCK_DoubleArray(int nLength) // For TOcCommonIntVarType.OCK_TYPE_DOUBLEARRAY
        {
            return Marshal.SizeOf(typeof(int)) * 2 + Marshal.SizeOf(typeof(double)) * nLength;
        }

        /// <summary>
        /// Validates the returned count like the other array readers, then copies that many doubles
        /// from byte 8 in one Marshal.Copy into a new array; a rejected count returns 1 and leaves
        /// lpRet as it was.
        /// </summary>
        public static int PtrToOCK_DoubleArray(IntPtr source, ref double[] lpRet, int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new double[nReturnArrayLength];
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt * 2), lpRet, 0, nReturnArrayLength);
            return hr;
        }

        /// <summary>
        /// nShift is the number of ints ahead of the data: PtrToOCK_IntArrayOut_Ex reads one (the
        /// status), and PtrToOCK_IntArrayOut reads two (status and count). nShift = 2 with nLength
        /// = 10 gives 48 bytes.
        /// </summary>
        public static int SizeOfOCK_IntArrayOut(int nShift, int nLength) // For TOcCommonIntVarType.OCK_TYPE_INTARRAYOUT
        {
            return Marshal.SizeOf(typeof(int)) * (nLength + nShift);
        }

        /// <summary>
        /// This layout stores no count, so nLength is taken as given: lpRet is always replaced by a
        /// new array of nLength ints copied from byte 4, and the status at 0 is returned.
        /// </summary>
        public static int PtrToOCK_IntArrayOut_Ex(IntPtr source, ref int[] lpRet, int nLength)
        {
            int hr = Marshal.ReadInt32(source);

            // In fact, nLength should equals nReturnArrayLength.
            lpRet = new int[nLength];

            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt), lpRet, 0, nLength);
            return hr;
        }

        /// <summary>
        /// Status at 0, count at 4, ints from 8. A count outside 1 to nLength returns 1 and keeps
        /// the caller's array; otherwise lpRet becomes a new array of the returned count.
        /// </summary>
        public static int PtrToOCK_IntArrayOut(IntPtr source, ref int[] lpRet, int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new int[nReturnArrayLength];
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt * 2), lpRet, 0, nReturnArrayLength);
            return hr;
        }

        /// <summary>
        /// One count int then nLength ints: nLength = 3 needs 16 bytes.
        /// </summary>
        public static int SizeOfOCK_IntArrayIn(int nLength) // For TOcCommonIntVarType.OCK_TYPE_INTARRAYIN
        {
            return Marshal.SizeOf(typeof(int)) * (nLength + 1);
        }

        /// <summary>
        /// Writes nLength at 0 and source[i] at 4 × (i + 1); only the first nLength entries of
        /// source are used, so it may be longer but not shorter.
        /// </summary>
        public static void OCK_IntArrayInToPtr(int[] source, int nLength, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, nLength);
            for (int i = 0; i < nLength; i++)
            {
                Marshal.WriteInt32(destination, sizeOfInt * (i + 1), source[i]);
            }
        }

        /// <summary>
        /// Four header ints then nLength log words, all 4 bytes: nLength = 10 gives 56 bytes.
        /// </summary>
        public static int SizeOfOut_OCK_OPLogDump(uint nLength)
        {
            return Marshal.SizeOf(typeof(int)) * ((int)nLength + 4);
        }

        /// <summary>
        /// Reads status, dump handle, data count and rest count from offsets 0, 4, 8 and 12, then
        /// the log words from 16. The data count from the buffer drives the loop and is not
        /// compared with any capacity, so lpLogData must already hold at least that many entries;
        /// it is filled in place, not reallocated.
        /// </summary>
        public static int PrtToOut_OCK_OPLogDump(IntPtr source, ref uint hDumpHandle, ref uint nLogDataCount, ref int nRestCount, ref uint[] lpLogData)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            hDumpHandle = (uint)Marshal.ReadInt32(source, sizeOfInt);
            nLogDataCount = (uint)Marshal.ReadInt32(source, sizeOfInt * 2);
            nRestCount = (int)Marshal.ReadInt32(source, sizeOfInt * 3);
            for (int i = 0; i < nLogDataCount; i++)
            {
                lpLogData[i] = (uint)Marshal.ReadInt32(source, sizeOfInt * (i + 4));
            }
            return hr;
        }

        /// <summary>
        /// Status, read size and error code ints, then nLength record bytes from offset 12.
        /// </summary>
        public static int SizeOfOut_OCK_ETMgr_DumpRecords(int nLength)
        {
            return Marshal.SizeOf(typeof(int)) * 3 + Marshal.SizeOf(typeof(byte)) * nLength;
        }

        /// <summary>
        /// Decodes only the header and returns 12 in offset, where the record bytes start. The
        /// bytes stay in source for the caller to read, nReadSize of them by the header's count.
        /// </summary>
        public static int PtrToOut_OCK_ETMgr_DumpRecords(IntPtr source, ref int nReadSize, ref uint nErrorCode, ref int offset)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            nReadSize = Marshal.ReadInt32(source, sizeOfInt);
            nErrorCode = (uint)Marshal.ReadInt32(source, sizeOfInt * 2);
            offset = Marshal.SizeOf(typeof(int)) * 3;

            return hr;
        }

        /// <summary>
        /// Status and read size ints, then nLength raw bytes from offset 8.
        /// </summary>
        public static int SizeOfOut_OCK_ETMgr_DumpRawData(int nLength)
        {
            return sizeof(int) * 2 + sizeof(byte) * nLength;
        }

        /// <summary>
        /// Works like the record dump but with a two-int header, so offset comes back as 8; here
        /// the status is passed out through hr instead of being returned.
        /// </summary>
        public static void PtrToOut_OCK_ETMgr_DumpRawData(IntPtr source, ref int hr, ref int nReadSize, ref int offset)
        {
            int sizeOfInt = sizeof(int);
            hr = Marshal.ReadInt32(source);
            nReadSize = Marshal.ReadInt32(source, sizeOfInt);
            offset = sizeOfInt * 2;
        }

        /// <summary>
        /// Four header ints plus two ints per channel: 3 channels need 4 × (2 × 3 + 4) = 40 bytes.
        /// </summary>
        public static int SizeOfIn_OCK_DQ_Init(int nLength)
        {
            return sizeof(int) * (2 * nLength + 4);
        }

        /// <summary>
        /// Writes channel count, data length, sample time and buffer length at 0, 4, 8 and 12. All
        /// FuncID values come next, then all nArgument values: with NumOfChannel = 3, FuncID[i] is
        /// at 16 + 4i and nArgument[i] at 28 + 4i. Both arrays need NumOfChannel entries.
        /// </summary>
        public static void In_OCK_DQ_InitToPtr(int[] FuncID, int[] nArgument, int NumOfChannel, int nDataLength, int nSampleTime, int nBufferLength, IntPtr destination)
        {
            int sizeOfInt = sizeof(int);
            Marshal.WriteInt32(destination, NumOfChannel);
            Marshal.WriteInt32(destination, sizeOfInt, nDataLength);
            Marshal.WriteInt32(destination, sizeOfInt * 2, nSampleTime);
            Marshal.WriteInt32(destination, sizeOfInt * 3, nBufferLength);

            for (int i = 0; i < NumOfChannel; i++)
            {
                Marshal.WriteInt32(destination, sizeOfInt * (i + 4), FuncID[i]);
                Marshal.WriteInt32(destination, sizeOfInt * (i + NumOfChannel + 4), nArgument[i]);
            }
        }

        /// <summary>
        /// Station id and unit count ints, then Marshal.SizeOf(TUnitBurnin) bytes per unit. That
        /// size comes from the type's declared layout, while OCK_ModuleBurninToPtr advances 524
        /// bytes per unit, so the two have to agree for the block to fit.
        /// </summary>
        public static int SizeOfOCK_ModuleBurnin(int nLength)
        {
            return Marshal.SizeOf(typeof(int)) * 2 + Marshal.SizeOf(typeof(TUnitBurnin)) * nLength;
        }

        /// <summary>
        /// Status and count ints then nLength bytes.
        /// </summary>
        public static int SizeOfOCK_ByteArray(int nLength) // For TOcCommonIntVarType.OCK_TYPE_BYTEARRAY
        {
            return Marshal.SizeOf(typeof(int)) * 2 + Marshal.SizeOf(typeof(byte)) * nLength;
        }

        /// <summary>
        /// Uses the same header check as the other array readers; the bytes from offset 8 are
        /// copied into a new array of the returned count.
        /// </summary>
        public static int PtrToOCK_ByteArray(IntPtr source, ref byte[] lpRet, int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new byte[nReturnArrayLength];
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt * 2), lpRet, 0, nReturnArrayLength);
            return hr;
        }

        // [Caution] You must use new IntPtr(int) to convert a int to IntPtr 
        // in order to be AMD64/x86 platform compatible (or int will overflow).

        public static void OCK_ModuleBurninToPtr(int nStationID, TUnitBurnin[] units, IntPtr destination)
        {
            // Writes station id and unit count, then 524 bytes per unit: module and unit number
            // ints, unit and module version shorts, and a 256-character UTF-16 file name slot. The
            // name is copied without a null and the offset always skips the full slot, so a name
            // needs a zero-filled block and fewer than 256 characters to end inside it.
            int nOffset = 0;
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            // Holds the 2-byte width used for both version fields.
            int sizeOfChar = Marshal.SizeOf(typeof(short));

            Marshal.WriteInt32(destination, nOffset, nStationID);
            nOffset += sizeOfInt;
            Marshal.WriteInt32(destination, nOffset, units.Length);
            nOffset += sizeOfInt;

            for (int i = 0; i < units.Length; i++)
            {
                Marshal.WriteInt32(destination, nOffset, units[i].nModuleNo);
                nOffset += sizeOfInt;
                Marshal.WriteInt32(destination, nOffset, units[i].nUnitNo);
                nOffset += sizeOfInt;
                Marshal.WriteInt16(destination, nOffset, units[i].nUnitVer);
                nOffset += sizeOfChar;
                Marshal.WriteInt16(destination, nOffset, units[i].nModuleVer);
                nOffset += sizeOfChar;
                Marshal.Copy(units[i].lpszFullFilename.ToCharArray(), 0, new IntPtr(destination.ToInt64() + nOffset), units[i].lpszFullFilename.Length);
                nOffset += sizeof(char) * 256;
            }
        }

        /// <summary>
        /// Writes the start index and count, then one byte per entry of Bits: nLengthToPut = 5
        /// fills 8 + 5 = 13 bytes. Bits needs at least nLengthToPut entries.
        /// </summary>
        public static void OCK_LgcPutBitsToPtr(int nFirst, int nLengthToPut, byte[] Bits, IntPtr destination)
        {
            int sizeOfByte = Marshal.SizeOf(typeof(byte));
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int offset = 0;
            Marshal.WriteInt32(destination, offset, nFirst);
            offset += sizeOfInt;
            Marshal.WriteInt32(destination, offset, nLengthToPut);
            offset += sizeOfInt;
            for (int i = 0; i < nLengthToPut; i++)
            {
                Marshal.WriteByte(destination, offset, Bits[i]);
                offset += sizeOfByte;
            }
        }

        /// <summary>
        /// Status and count ints, then 12 bytes per timer (two shorts, two ints): 4 timers need 56
        /// bytes.
        /// </summary>
        public static int SizeOfOCK_PlcTimerArray(int nLength) // For TOcCommonIntVarType.OCK_TYPE_TIMERARRAY
        {
            return Marshal.SizeOf(typeof(int)) * 2 + (Marshal.SizeOf(typeof(short)) * 2 + Marshal.SizeOf(typeof(int)) * 2) * nLength;
        }

        /// <summary>
        /// Timer i starts at 8 + 12i, with State at +0, Type at +2, Setting at +4 and Elapse at +8,
        /// so timer 1's Setting is read at byte 24. A count outside 1 to nLength returns 1 before
        /// lpRet is replaced.
        /// </summary>
        public static int PtrToOCK_PlcTimerArray(IntPtr source, ref TPlcTimer[] lpRet, int nLength)
        {
            const int SIZEOF_INT = sizeof(int);
            const int SIZEOF_SHORT = sizeof(short);
            int SIZEOF_TIMER_BYTE = Marshal.SizeOf(typeof(short)) * 2 + Marshal.SizeOf(typeof(int)) * 2;
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, SIZEOF_INT);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new TPlcTimer[nReturnArrayLength];
            for (int i = 0; i < nReturnArrayLength; i++)
            {
                lpRet[i] = new TPlcTimer();
                lpRet[i].State = Marshal.ReadInt16(source, SIZEOF_TIMER_BYTE * i + SIZEOF_INT * 2);
                lpRet[i].Type = Marshal.ReadInt16(source, SIZEOF_TIMER_BYTE * i + SIZEOF_INT * 2 + SIZEOF_SHORT);
                lpRet[i].Setting = Marshal.ReadInt32(source, SIZEOF_TIMER_BYTE * i + SIZEOF_INT * 2 + SIZEOF_SHORT * 2);
                lpRet[i].Elapse = Marshal.ReadInt32(source, SIZEOF_TIMER_BYTE * i + SIZEOF_INT * 3 + SIZEOF_SHORT * 2);
            }
            return hr;
        }

        /// <summary>
        /// Uses the same 12-byte record and 8-byte header as the timer array.
        /// </summary>
        public static int SizeOfOCK_PlcCounterArray(int nLength) // For TOcCommonIntVarType.OCK_TYPE_COUNTERARRAY
        {
            return Marshal.SizeOf(typeof(int)) * 2 + (Marshal.SizeOf(typeof(short)) * 2 + Marshal.SizeOf(typeof(int)) * 2) * nLength;
        }

        /// <summary>
        /// Walks the same layout as PtrToOCK_PlcTimerArray; the last int of each record becomes
        /// Count.
        /// </summary>
        public static int PtrToOCK_PlcCounterArray(IntPtr source, ref TPlcCounter[] lpRet, int nLength)
        {
            const int SIZEOF_INT = sizeof(int);
            const int SIZEOF_SHORT = sizeof(short);
            int SIZEOF_COUNTERBYTE = Marshal.SizeOf(typeof(short)) * 2 + Marshal.SizeOf(typeof(int)) * 2;
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, SIZEOF_INT);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new TPlcCounter[nReturnArrayLength];
            for (int i = 0; i < nReturnArrayLength; i++)
            {
                lpRet[i] = new TPlcCounter();
                lpRet[i].State = Marshal.ReadInt16(source, SIZEOF_COUNTERBYTE * i + SIZEOF_INT * 2);
                lpRet[i].Type = Marshal.ReadInt16(source, SIZEOF_COUNTERBYTE * i + SIZEOF_INT * 2 + SIZEOF_SHORT);
                lpRet[i].Setting = Marshal.ReadInt32(source, SIZEOF_COUNTERBYTE * i + SIZEOF_INT * 2 + SIZEOF_SHORT * 2);
                lpRet[i].Count = Marshal.ReadInt32(source, SIZEOF_COUNTERBYTE * i + SIZEOF_INT * 3 + SIZEOF_SHORT * 2);
            }
            return hr;
        }

        /// <summary>
        /// Status and count ints then nLength UTF-16 chars, 2 bytes each.
        /// </summary>
        public static int SizeOfOCK_CharArray(int nLength) // For TOcCommonIntVarType.OCK_TYPE_CHARARRAY
        {
            return Marshal.SizeOf(typeof(int)) * 2 + sizeof(char) * nLength;
        }

        /// <summary>
        /// Builds destination from exactly the returned number of chars rather than stopping at a
        /// null, so null chars inside that count stay in the string. A count outside 1 to nLength
        /// returns 1 and leaves destination unchanged.
        /// </summary>
        public static int PtrToOCK_CharArray(IntPtr source, ref string destination, int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int nCharArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nCharArrayLength.
            if (nCharArrayLength <= 0 || nCharArrayLength > nLength)
                return 1;

            char[] chr = new char[nCharArrayLength];
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt * 2), chr, 0, nCharArrayLength);
            string sCFilenames = new string(chr);
            destination = sCFilenames;
            return hr;
        }

        /// <summary>
        /// An 8-byte header then 16 bytes per variant record: 5 records need 88 bytes.
        /// </summary>
        public static int SizeOfOCK_TOcVariantArray(int nLength) // For TOcCommonIntVarType.OCK_TYPE_TVARIANTARRAY
        {
            return Marshal.SizeOf(typeof(int)) * 2 + SizeOfTOcVariant * nLength;
        }

        /// <summary>
        /// Checks the returned count, then decodes that many records from offset 8 with
        /// PtrToTOcVariant into boxed ints, boxed doubles or Vacant.
        /// </summary>
        public static int PtrToOCK_TOcVariantArray(IntPtr source, ref object[] lpRet, int nLength)
        {
            const int SIZEOF_INT = sizeof(int);
            int sizeOf_TOcVariant = SizeOfTOcVariant;
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, SIZEOF_INT);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new object[nReturnArrayLength];
            PtrToTOcVariant(new IntPtr(source.ToInt64() + SIZEOF_INT * 2), lpRet, nReturnArrayLength);
            return hr;
        }

        /// <summary>
        /// A status int and one variant record with no count: 4 + 16 = 20 bytes.
        /// </summary>
        public static int SizeOfOCK_TOcVariant() // For TOcCommonIntVarType.OCK_TYPE_TOCVARIANT
        {
            return sizeof(int) + SizeOfTOcVariant;
        }

        /// <summary>
        /// The single record starts at offset 4, so its tag is at 4 and its payload at 12; lpRet
        /// gets the boxed int, boxed double or Vacant.
        /// </summary>
        public static int PtrToOCK_TOcVariant(IntPtr source, ref object lpRet)
        {
            const int SIZEOF_INT = sizeof(int);
            int hr = Marshal.ReadInt32(source);
            object[] TOVar = new object[1];
            PtrToTOcVariant(new IntPtr(source.ToInt64() + SIZEOF_INT), TOVar, 1);
            lpRet = TOVar[0];
            return hr;
        }

        /// <summary>
        /// Writes nNo at 0 and one variant record from 4, with the tag at 4 and the payload at 12,
        /// filling the 20 bytes that SizeOfOCK_TOcVariant gives.
        /// </summary>
        public static void OCK_TOcVariantToPtr(int nNo, ref Object source, IntPtr destination)
        {
            Marshal.WriteInt32(destination, nNo);
            Object[] tObj = new Object[1];
            tObj[0] = source;
            TOcVariantToPtr(tObj, new IntPtr(destination.ToInt64() + Marshal.SizeOf(typeof(int))), 1);
        }

        // For TOcCommonIntVarType.OCK_TYPE_TOCVARIANTINPARAM
        public static int SizeOfIn_OCK_NcCoordVarPutValueParams()
        {
            // nCoord and nNo ints, then one 16-byte variant record: 24 bytes.
            return Marshal.SizeOf(typeof(int)) *
                       2 +  //  nCoord; nNo;
                   SizeOfTOcVariant;
        }

        // Note: you have to pre-allocate a buffer "TOcVariant" for destination.
        public static void In_OCK_NcCoordVarPutValueParamsToPtr(int nCoord, int nNo, Object source, IntPtr destination)
        {
            // Writes nCoord at 0 and nNo at 4, then the variant record from 8 with its payload at
            // 16; an unsupported object type writes only tag 0.
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, nCoord);
            Marshal.WriteInt32(destination, sizeOfInt, nNo);
            Object[] OcVar = new Object[1];
            OcVar[0] = source;
            TOcVariantToPtr(OcVar, new IntPtr(destination.ToInt64() + sizeOfInt * 2), 1);
        }

        // For TOcCommonIntVarType.OCK_TYPE_ALARMARRAY
        public static int SizeOfOCK_AlarmInfoArray(int nLength)
        {
            // Status and count ints, then SizeOfAlarmInfo bytes per alarm.
            return Marshal.SizeOf(typeof(int)) * 2 + SizeOfAlarmInfo * nLength;
        }

        public static int PtrToOCK_AlarmInfoArray(IntPtr source, ref TAlarmInfo[] lpRet, int nLength)
        {
            // Checks the returned count, then hands the records from offset 8 to PtrToAlarmInfo,
            // which fills the new array in order.
            const int SIZEOF_INT = sizeof(int);
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, SIZEOF_INT);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new TAlarmInfo[nReturnArrayLength];
            PtrToAlarmInfo(new IntPtr(source.ToInt64() + SIZEOF_INT * 2), lpRet, nReturnArrayLength);
            return hr;
        }

        // For TOcCommonIntVarType.OCK_TYPE_HISTORYALARMARRAY

        public static int SizeOfOCK_HistoryALMInfoArray(int nLength)
        {
            // Status and count ints, then SizeOfHistoryALMInfo bytes per history entry.
            return Marshal.SizeOf(typeof(int)) * 2 + SizeOfHistoryALMInfo * nLength;
        }

        public static int PtrToOCK_HistoryALMInfoArray(IntPtr source, ref THistoryALMInfo[] lpRet, int nLength)
        {
            // Uses the same header check; the records from offset 8 go through
            // PtrToHistoryALMInfo.
            const int SIZEOF_INT = sizeof(int);
            int sizeOfHistroyAlarmInfo = SizeOfHistoryALMInfo;
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, SIZEOF_INT);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new THistoryALMInfo[nReturnArrayLength];
            PtrToHistoryALMInfo(new IntPtr(source.ToInt64() + SIZEOF_INT * 2), lpRet, nReturnArrayLength);
            return hr;
        }

        /// <summary>
        /// A status int then nCapacity records of three ints and 128 chars, 268 bytes each:
        /// nCapacity = 2 gives 540 bytes.
        /// </summary>
        public static int SizeOfOut_OCK_ParamDumpParams(int nCapacity)
        {
            return sizeof(int) + nCapacity *
                                 (
                                     sizeof(int) * 3 + sizeof(char) * 128
                                 );
        }

        /// <summary>
        /// No count is read: exactly nCapacity records are decoded from offset 4, so destination
        /// needs nCapacity slots, and each slot gets a new TParamSpec whether or not the native
        /// side filled it.
        /// </summary>
        public static int PtrToOut_OCK_ParamDumpParams(IntPtr source, ref TParamSpec[] destination, int nCapacity)
        {
            int sizeOfTSysIo = SizeOfParamSpec;
            const int SIZEOF_INT = sizeof(int);

            int hr = Marshal.ReadInt32(source, 0);
            PtrToParamSpec(new IntPtr(source.ToInt64() + SIZEOF_INT), destination, nCapacity);
            return hr;
        }

        /// <summary>
        /// 268 bytes per record: three ints and a 128-character UTF-16 title.
        /// </summary>
        public static int SizeOfParamSpec
        {
            get
            {
                return sizeof(int) * 3 //No, UBound, LBound
                       + sizeof(char) * 128;
            }
        }

        // Note: you have to pre-allocate a buffer "TParamSpec" for destination.
        public static void PtrToParamSpec(IntPtr source, TParamSpec[] destination, int length)
        {
            // Each iOffSet_ variable holds the offset of the field after the one it names: in each
            // 268-byte record No is read at 0, the title at 4, UBound at 260 and LBound at 264.
            int sizeOfParamSpec = SizeOfParamSpec;
            const int SIZEOF_INT = sizeof(int);

            int iOffSet_No = SIZEOF_INT;
            int iOffSet_Title = iOffSet_No + sizeof(char) * 128;
            int iOffSet_UBound = iOffSet_Title + SIZEOF_INT;

            for (int i = 0; i < length; i++)
            {
                destination[i] = new TParamSpec();
                destination[i].No = Marshal.ReadInt32(source, sizeOfParamSpec * i);
                // The title runs to its first null char, so a value has to end inside its 128-char
                // slot.
                destination[i].Title = Marshal.PtrToStringUni(new IntPtr(source.ToInt64() + sizeOfParamSpec * i + iOffSet_No));
                destination[i].UBound = Marshal.ReadInt32(source, sizeOfParamSpec * i + iOffSet_Title);
                destination[i].LBound = Marshal.ReadInt32(source, sizeOfParamSpec * i + iOffSet_UBound);

            }
        }

        /// <summary>
        /// A leading int then one 224-byte tool offset record: 228 bytes.
        /// </summary>
        public static int SizeOfOCK_ToolOffsetArray() // For TOcCommonIntVarType.OCK_TYPE_TOOLOFFSETARRAY
        {
            return Marshal.SizeOf(typeof(int)) + SizeOfToolOffset;
        }

        /// <summary>
        /// Reads the status at 0 and the record from 4, which PtrToToolOffset decodes straight into
        /// lpRet.
        /// </summary>
        public static int PtrToOCK_ToolOffsetArray(IntPtr source, ref TToolOffset lpRet)
        {
            int SIZEOF_INT = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            PtrToToolOffset(new IntPtr(source.ToInt64() + SIZEOF_INT), ref lpRet);
            return hr;
        }

        /// <summary>
        /// Writes nToolNo at 0 and the record from 4; the block must span SizeOfOCK_ToolOffsetArray
        /// bytes.
        /// </summary>
        public static void OCK_ToolOffsetArrayToPtr(int nToolNo, TToolOffset source, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, nToolNo);
            ToolOffsetToPtr(source, new IntPtr(destination.ToInt64() + sizeOfInt));
        }

        /// <summary>
        /// Two leading ints and ten 24-byte groups: 8 + 240 = 248 bytes.
        /// </summary>
        public static int SizeOfOCK_MCodeGroupTableArray() // For TOcCommonIntVarType.OCK_TYPE_MCODEGROUPTABLEARRAY
        {
            return Marshal.SizeOf(typeof(int)) + Marshal.SizeOf(typeof(int)) + SizeOfMCodeGroup * 10;
        }

        /// <summary>
        /// Writes the table's count at 0, then the ten groups from 4 through MCodeGroupTableToPtr.
        /// </summary>
        public static void OCK_MCodeGroupTableArrayToPtr(TMCodeGroupTable source, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, source.nNum);
            MCodeGroupTableToPtr(source, new IntPtr(destination.ToInt64() + sizeOfInt));
        }

        /// <summary>
        /// Reads the status at 0; PtrToMCodeGroupTable gets the block from 4, reading the table
        /// count there and the ten groups from 8.
        /// </summary>
        public static int PtrToOCK_MCodeGroupTableArray(IntPtr source, ref TMCodeGroupTable lpRet)
        {
            int SIZEOF_INT = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            PtrToMCodeGroupTable(new IntPtr(source.ToInt64() + SIZEOF_INT), ref lpRet);
            return hr;
        }

        /// <summary>
        /// Six ints per group: a count and five M-code slots, the 1 + 5 stride that the table
        /// reader and writer step by.
        /// </summary>
        public static int SizeOfMCodeGroup
        {
            get { return Marshal.SizeOf(typeof(int)) * 6; }
        }

        /// <summary>
        /// A leading int plus one 80-byte precision record: 84 bytes.
        /// </summary>
        public static int SizeOfOCK_PrecisionRecord // For TOcCommonIntVarType.OCK_TYPE_PRECISIONRECORD
        {
            get
            {
                return Marshal.SizeOf(typeof(int)) + SizeOfPrecisionRecord;
            }
        }
        /// <summary>
        /// Reads the status at 0 and one record from 4 through the array helper with a one-element
        /// array.
        /// </summary>
        public static int PtrToOCK_PrecisionRecord(IntPtr source, ref TPrecisionRecord destination)
        {
            int SIZEOF_INT = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            TPrecisionRecord[] lpRet = new TPrecisionRecord[1];
            PtrToPrecisionRecord(new IntPtr(source.ToInt64() + SIZEOF_INT), lpRet, 1);
            destination = lpRet[0];

            return hr;
        }

        /// <summary>
        /// Writes nNo at 0 and the record from 4 through the array writer.
        /// </summary>
        public static void OCK_PrecisionRecordToPtr(int nNo, TPrecisionRecord source, IntPtr destination)
        {
            Marshal.WriteInt32(destination, nNo);
            TPrecisionRecord[] prec = new TPrecisionRecord[1];
            prec[0] = source;
            PrecisionRecordToPtr(prec, new IntPtr(destination.ToInt64() + Marshal.SizeOf(typeof(int))), 1);

        }
        #region Helper Function
        /// <summary>
        /// Reserves 20 ints, 80 bytes, per record, though only the first eight are read or written;
        /// records are still strided by the full 80.
        /// </summary>
        public static int SizeOfPrecisionRecord
        {
            get
            {
                return Marshal.SizeOf(typeof(int)) * 20;
            }
        }


        /// <summary>
        /// Each record is eight consecutive ints in the order PostTA, CornerFeedrate,
        /// ArcRefFeedrate, CuttingTA, BellShapeTA, CuttingTOL, RadialCmpsEnable, ChordErrTol.
        /// Record i starts at 80i, so record 1's CuttingTA is read at byte 92. destination needs
        /// length slots, and each gets a new TPrecisionRecord.
        /// </summary>
        public static void PtrToPrecisionRecord(IntPtr source, TPrecisionRecord[] destination, int length)
        {
            int sizeOfPrecData = SizeOfPrecisionRecord;

            for (int i = 0; i < length; i++)
            {
                destination[i] = new TPrecisionRecord();
                destination[i].PostTA = Marshal.ReadInt32(source, sizeOfPrecData * i);
                destination[i].CornerFeedrate = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)));
                destination[i].ArcRefFeedrate = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 2);
                destination[i].CuttingTA = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 3);
                destination[i].BellShapeTA = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 4);
                destination[i].CuttingTOL = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 5);
                destination[i].RadialCmpsEnable = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 6);
                destination[i].ChordErrTol = Marshal.ReadInt32(source, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 7);
            }
        }

        /// <summary>
        /// The inverse of PtrToPrecisionRecord, with the same order and stride; the 48 bytes after
        /// each record's eighth int are not written.
        /// </summary>
        public static void PrecisionRecordToPtr(TPrecisionRecord[] source, IntPtr destination, int length)
        {
            int sizeOfPrecData = SizeOfPrecisionRecord;

            for (int i = 0; i < length; i++)
            {

                Marshal.WriteInt32(destination, sizeOfPrecData * i, source[i].PostTA);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)), source[i].CornerFeedrate);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 2, source[i].ArcRefFeedrate);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 3, source[i].CuttingTA);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 4, source[i].BellShapeTA);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 5, source[i].CuttingTOL);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 6, source[i].RadialCmpsEnable);
                Marshal.WriteInt32(destination, sizeOfPrecData * i + Marshal.SizeOf(typeof(int)) * 7, source[i].ChordErrTol);
            }
        }
        #endregion

        /// <summary>
        /// Status and count ints plus room for one 72-byte version record: 80 bytes.
        /// </summary>
        public static int SizeOfOCK_CncVersion() // For TOcCommonIntVarType.OCK_TYPE_VERSIONINFO
        {
            return Marshal.SizeOf(typeof(int)) * 2 + SizeOfCncVersion;
        }

        /// <summary>
        /// Checks the returned count against nLength, then decodes that many records from offset 8
        /// with PtrToVersionInfo into a new array.
        /// </summary>
        public static int PtrToOCK_CncVersion(IntPtr source, ref TVersionInfo[] lpRet, int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int nReturnArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLength)
                return 1;

            lpRet = new TVersionInfo[nReturnArrayLength];
            PtrToVersionInfo(new IntPtr(source.ToInt64() + sizeOfInt * 2), lpRet, nReturnArrayLength);
            return hr;
        }

        /// <summary>
        /// A 32-character UTF-16 module name followed by four 16-bit version parts: 64 + 8 = 72
        /// bytes.
        /// </summary>
        public static int SizeOfCncVersion
        {
            get
            {
                return (Marshal.SizeOf(typeof(short)) * 4) + (sizeof(short) * 32);
            }
        }


        /// <summary>
        /// In each 72-byte record the name is at 0 and the major, minor, build and private parts
        /// are at 64, 66, 68 and 70. Each iOffSet_ variable holds the offset of the part after the
        /// one it names, so the minor part is read at iOffSet_FMajor.
        /// </summary>
        public static void PtrToVersionInfo(IntPtr source, TVersionInfo[] destination, int length)
        {
            int sizeOfVersion = SizeOfCncVersion;
            const int SIZEOF_CHAR = sizeof(short);
            int sizeOfModuleName = SIZEOF_CHAR * 32;
            int iOffSet_FMajor = sizeOfModuleName + SIZEOF_CHAR;
            int iOffSetOFMinor = sizeOfModuleName + SIZEOF_CHAR * 2;
            int iOffSet_FBuild = sizeOfModuleName + SIZEOF_CHAR * 3;

            for (int i = 0; i < length; i++)
            {
                destination[i] = new TVersionInfo();
                destination[i].strModuleName = Marshal.PtrToStringUni(new IntPtr(source.ToInt64() + sizeOfVersion * i));
                destination[i].nFileMajorPart = Marshal.ReadInt16(source, sizeOfVersion * i + sizeOfModuleName);
                destination[i].nFileMinorPart = Marshal.ReadInt16(source, sizeOfVersion * i + iOffSet_FMajor);
                destination[i].nFileBuildPart = Marshal.ReadInt16(source, sizeOfVersion * i + iOffSetOFMinor);
                destination[i].nFilePrivatePart = Marshal.ReadInt16(source, sizeOfVersion * i + iOffSet_FBuild);

            }
        }

        /// <summary>
        /// Each file record is three uints, two ints and 260 + 256 UTF-16 chars, 12 + 8 + 1032 =
        /// 1052 bytes, after an 8-byte status and count header: 2 files need 2112 bytes.
        /// </summary>
        public static int SizeOfOut_OCK_NcGetDirFilesInfo(int nLength)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int sizeOfUint = Marshal.SizeOf(typeof(uint));
            int nLenLimitFileName = 260; //SizeOfWIN32_FILE_ATTRIBUTE_DATA cFileName[260]
            int nLengthMyExtraInfo = 256;
            int SizeOfMyFileInfo = sizeOfUint
                * 3
                + sizeOfInt
                * 2
                + sizeof(char)
                * (nLenLimitFileName
                + nLengthMyExtraInfo);


            return sizeOfInt * 2 + (SizeOfMyFileInfo * nLength);
        }

        /// <summary>
        /// Record i starts at 8 + 1052i. Inside it the attributes are at 0, the last-write time
        /// halves at 4 and 8, the two size fields at 12 and 16, the file name at 20 and the
        /// description at 540, both strings read up to their first null. A count outside 1 to
        /// nLengthToRead returns 1 and leaves lpRet unchanged.
        /// </summary>
        public static int PtrToOut_OCK_NcGetDirFilesInfo(IntPtr source, int nLengthToRead,
                                                                   ref TMyFileInfo[] lpRet)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int sizeOfUint = Marshal.SizeOf(typeof(uint));
            int nLenLimitFileName = 260; //SizeOfWIN32_FILE_ATTRIBUTE_DATA cFileName[260]
            int nCharLengthSizeOfTheDescription = sizeof(char);
            int nLengthMyExtraInfo = 256;
            int SizeOfMyFileInfo = sizeOfUint
                * 3
                + sizeOfInt
                * 2
                + sizeof(char)
                * nLenLimitFileName
                + sizeof(char)
                * nLengthMyExtraInfo;

            int hr = Marshal.ReadInt32(source);
            //The long mode of returned array length
            int nReturnArrayLength = Marshal.ReadInt32(source, sizeOfInt);
            // In fact, nLength should equals nReturnArrayLength.
            if (nReturnArrayLength <= 0 || nReturnArrayLength > nLengthToRead)
                return 1;

            lpRet = new TMyFileInfo[nReturnArrayLength];

            for (int i = 0; i < nReturnArrayLength; i++)
            {

                lpRet[i].dwFileAttributes = (uint)Marshal.ReadInt32(source, sizeOfInt * 2 + SizeOfMyFileInfo * i); //start is fill in dwFileAttribute
                lpRet[i].ftLastWriteTime.dwLowDateTime = Marshal.ReadInt32(source, sizeOfUint + sizeOfInt * 2 + SizeOfMyFileInfo * i); //start is fill in ftLastWriteTime lowpart;
                lpRet[i].ftLastWriteTime.dwHighDateTime = Marshal.ReadInt32(source, sizeOfUint + sizeOfInt * 3 + SizeOfMyFileInfo * i); //start is fill in ftLastWriteTime hightpart;
                lpRet[i].nFileSizeHigh = (uint)Marshal.ReadInt32(source, sizeOfUint + sizeOfInt * 4 + SizeOfMyFileInfo * i); //Read the returned File Size lowpart , currently the UNIt is in bytes
                lpRet[i].nFileSizeLow = (uint)Marshal.ReadInt32(source, sizeOfUint * 2 + sizeOfInt * 4 + SizeOfMyFileInfo * i); //Read the returned File Size highpart , currently the UNIt is in bytes
                lpRet[i].cFileName = Marshal.PtrToStringUni(new IntPtr(source.ToInt64() + sizeOfUint * 3 + sizeOfInt * 4 + SizeOfMyFileInfo * i));
                lpRet[i].FileDescription = Marshal.PtrToStringUni(new IntPtr(source.ToInt32()
                        + sizeOfUint * 3
                        + sizeOfInt * 4
                        + SizeOfMyFileInfo * i
                        + nLenLimitFileName * nCharLengthSizeOfTheDescription
                        )

                    ); //Read the 256 Bytes Extra Information

            }

            return hr;
        }

        /// <summary>
        /// 16 origin doubles, 16 mirror flags as ints, 16 angle doubles and two trailing ints: 128
        /// + 64 + 128 + 8 = 328 bytes. Only the first trailing int is used, as Exchange.
        /// </summary>
        public static int SizeOfWorkpieceFrame
        {
            get
            {
                return
                    Marshal.SizeOf(typeof(double)) * 16 * 2 +
                    Marshal.SizeOf(typeof(int)) * 16 +
                    Marshal.SizeOf(typeof(int)) * 2;
            }
        }

        // Note: you have to pre-allocate a buffer "TWorkpieceFrame" for destination.
        public static void PtrToWorkpieceFrame(IntPtr source, TWorkpieceFrame[] destination, int length)
        {
            // Per 328-byte frame: Origin from 0, mirror ints from 128, Angle from 192 and Exchange
            // at 320. Origin and Angle are filled in place by Marshal.Copy and bMirror element by
            // element, so each new TWorkpieceFrame has to come with 16-element arrays; a mirror
            // int with any nonzero value becomes true.
            int i, j;
            int sizeOfWpFrame = SizeOfWorkpieceFrame;
            int OffSetOfWpFrame_bMirror = Marshal.SizeOf(typeof(double)) * 16;
            int OffSetOfWpFrame_Angle = OffSetOfWpFrame_bMirror + Marshal.SizeOf(typeof(int)) * 16;
            int OffSetOfWpFrame_Exchange = OffSetOfWpFrame_Angle + Marshal.SizeOf(typeof(double)) * 16;
            // Scratch space for one frame's mirror ints, overwritten for each frame.
            int[] bMirror = new int[16];
            for (j = 0; j < length; j++)
            {
                destination[j] = new TWorkpieceFrame();
                Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfWpFrame * j), destination[j].Origin, 0, 16);
                Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfWpFrame * j + OffSetOfWpFrame_bMirror), bMirror, 0, 16);
                for (i = 0; i < 16; i++)
                    destination[j].bMirror[i] = (bMirror[i] == 0 ? false : true);
                Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfWpFrame * j + OffSetOfWpFrame_Angle), destination[j].Angle, 0, 16);
                destination[j].Exchange = Marshal.ReadInt32(source, sizeOfWpFrame * j + OffSetOfWpFrame_Exchange);
            }
        }

        // Note: you have to pre-allocate a buffer "TWorkpieceFrame" for source.
        public static void WorkpieceFrameToPtr(TWorkpieceFrame[] source, IntPtr destination, int length)
        {
            // The inverse of PtrToWorkpieceFrame with the same offsets, recomputed here instead of
            // taken from SizeOfWorkpieceFrame, so both places must change together. The second
            // trailing int of each frame is never written.
            int i, j;
            int sizeOfWpFrame = Marshal.SizeOf(typeof(double)) * 16 * 2 +
                                Marshal.SizeOf(typeof(int)) * 16 +
                                Marshal.SizeOf(typeof(int)) * 2;
            int OffSetOfWpFrame_bMirror = Marshal.SizeOf(typeof(double)) * 16;
            int OffSetOfWpFrame_Angle = OffSetOfWpFrame_bMirror + Marshal.SizeOf(typeof(int)) * 16;
            int OffSetOfWpFrame_Exchange = OffSetOfWpFrame_Angle + Marshal.SizeOf(typeof(double)) * 16;
            int[] bMirror = new int[16];
            for (j = 0; j < length; j++)
            {
                Marshal.Copy(source[j].Origin, 0, new IntPtr(destination.ToInt64() + sizeOfWpFrame * j), 16);
                // Booleans are stored as 1 or 0, which the reader's nonzero test maps back.
                for (i = 0; i < 16; i++)
                {
                    if (source[j].bMirror[i])
                        bMirror[i] = 1;
                    else
                        bMirror[i] = 0;
                }
                Marshal.Copy(bMirror, 0, new IntPtr(destination.ToInt64() + sizeOfWpFrame * j + OffSetOfWpFrame_bMirror), 16);
                Marshal.Copy(source[j].Angle, 0, new IntPtr(destination.ToInt64() + sizeOfWpFrame * j + OffSetOfWpFrame_Angle), 16);
                Marshal.WriteInt32(destination, sizeOfWpFrame * j + OffSetOfWpFrame_Exchange, source[j].Exchange);
            }
        }

        /// <summary>
        /// The ToolNose short padded to 8 bytes, then 27 doubles: 8 + 24 + 192 = 224 bytes.
        /// </summary>
        public static int SizeOfToolOffset
        {
            get
            {
                return 8 +                                // ToolNose (padded)
                    Marshal.SizeOf(typeof(double)) * 3 +	// RadiusGeometry, RadiusWear, ToolAngle
                    Marshal.SizeOf(typeof(double)) * 2 * 12; //LengthGeometry, LengthWear
            }
        }

        /// <summary>
        /// Copies all 27 doubles from offset 8 in one block, then splits them: [0] RadiusGeometry,
        /// [1] RadiusWear, [2] to [13] LengthGeometry, [14] to [25] LengthWear and [26] ToolAngle.
        /// For example, LengthWear.Value[3] comes from tmpArray[17], at byte 8 + 17 × 8 = 144.
        /// ToolNose is the 16-bit value at offset 0.
        /// </summary>
        public static void PtrToToolOffset(IntPtr source, ref TToolOffset destination)
        {
            int i;
            int arrayLength = 12;
            int nSizeofArrayDoubletotal = 3 + 2 * arrayLength;//RadiusGeometry+ RadiusWear + ToolAngle + LengthGeometry + LengthWear
            int nOffSetOfToolOffset_ToolNoseArray = 8;
            double[] tmpArray = new double[nSizeofArrayDoubletotal];
            // New geometry and wear objects are filled and assigned, so destination gets fresh
            // instances rather than having its old ones updated; their Value arrays must already
            // hold 12 entries.
            TLengthGeometry lengthGeo = new TLengthGeometry();
            TLengthWear LengthWear = new TLengthWear();


            Marshal.Copy(new IntPtr(source.ToInt64() + nOffSetOfToolOffset_ToolNoseArray), tmpArray, 0, nSizeofArrayDoubletotal);
            for (i = 0; i < arrayLength; i++)
            {
                lengthGeo.Value[i] = tmpArray[i + 2];
                LengthWear.Value[i] = tmpArray[i + 2 + arrayLength];
            }
            destination.ToolNose = Marshal.ReadInt16(new IntPtr(source.ToInt32()));
            destination.RadiusGeometry = tmpArray[0];
            destination.RadiusWear = tmpArray[1];
            destination.LengthGeometry = lengthGeo;
            destination.LengthWear = LengthWear;
            destination.ToolAngle = tmpArray[nSizeofArrayDoubletotal - 1];

        }
        /// <summary>
        /// Packs the doubles in the order PtrToToolOffset reads them and writes them in one copy at
        /// offset 8; ToolNose goes to offset 0, and the padding bytes 2 to 7 are not written.
        /// </summary>
        public static void ToolOffsetToPtr(TToolOffset source, IntPtr destination)
        {
            int i;
            int arrayLength = 12;
            int nSizeofArrayDoubletotal = 3 + 2 * arrayLength;//RadiusGeometry+ RadiusWear + ToolAngle + LengthGeometry + LengthWear

            int nOffSetOfToolOffset_ToolNoseArray = 8;
            double[] tmpArray = new double[nSizeofArrayDoubletotal];
            TLengthGeometry lengthGeo = new TLengthGeometry();
            TLengthWear LengthWear = new TLengthWear();

            lengthGeo = source.LengthGeometry;
            LengthWear = source.LengthWear;
            Marshal.WriteInt16(new IntPtr(destination.ToInt32()), source.ToolNose);
            tmpArray[0] = source.RadiusGeometry;
            tmpArray[1] = source.RadiusWear;
            for (i = 0; i < arrayLength; i++)
            {
                tmpArray[i + 2] = lengthGeo.Value[i];
                tmpArray[i + 2 + arrayLength] = LengthWear.Value[i];
            }
            tmpArray[nSizeofArrayDoubletotal - 1] = source.ToolAngle;

            Marshal.Copy(tmpArray, 0, new IntPtr(destination.ToInt64() + nOffSetOfToolOffset_ToolNoseArray), nSizeofArrayDoubletotal);
        }

        public static void PtrToMCodeGroupTable(IntPtr source, ref TMCodeGroupTable destination)
        {
            // Copies 60 ints from offset 4 and splits them into ten groups of a count and five
            // M-codes, so group 2's first M-code comes from byte 4 + 13 × 4 = 56. The table's nNum
            // is then read as a 16-bit value from offset 0.
            int i, j;
            int nOffset = 0;
            int groCount = 10;
            int codeCount = 5;
            int nArrayLength = groCount * (1 + codeCount);
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int[] arrayMCode = new int[nArrayLength];
            TMCodeTable table = new TMCodeTable();
            // Every group slot gets a new TMCodeGroup before the values are stored, and each
            // group's nMCode must already hold five entries.
            for (int k = 0; k < groCount; k++)
            {
                TMCodeGroup tmpGroup = new TMCodeGroup();
                table.MCodeGroup[k] = tmpGroup;
            }
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt), arrayMCode, 0, nArrayLength);
            for (i = 0; i < groCount; i++)
            {
                table.MCodeGroup[i].nNum = arrayMCode[nOffset];
                for (j = 0; j < codeCount; j++)
                {
                    table.MCodeGroup[i].nMCode[j] = arrayMCode[nOffset + 1 + j];
                }
                // Steps past one group: its count and its five codes.
                nOffset = nOffset + 1 + codeCount;
            }

            destination.nNum = Marshal.ReadInt16(new IntPtr(source.ToInt32()));
            destination.Table = table;

        }

        public static void MCodeGroupTableToPtr(TMCodeGroupTable source, IntPtr destination)
        {
            // Flattens the ten groups into 60 ints, each group a count followed by five M-codes,
            // and writes them from offset 0 of destination in one copy. The table count is not
            // written here; OCK_MCodeGroupTableArrayToPtr puts it in front.
            int i, j;
            int nOffset = 0;
            int groCount = 10;
            int codeCount = 5;
            int nArrayLength = groCount * (1 + codeCount);
            int[] arrayMCode = new int[nArrayLength];
            TMCodeTable table = new TMCodeTable();
            table = source.Table;
            for (i = 0; i < groCount; i++)
            {
                arrayMCode[nOffset] = table.MCodeGroup[i].nNum;
                for (j = 0; j < codeCount; j++)
                {
                    arrayMCode[nOffset + 1 + j] = table.MCodeGroup[i].nMCode[j];
                }
                nOffset = nOffset + 1 + codeCount;
            }

            Marshal.Copy(arrayMCode, 0, new IntPtr(destination.ToInt32()), nArrayLength);
        }

        /// <summary>
        /// Three shorts, one SYSTEMTIME at the size Marshal.SizeOf gives for that type, and an
        /// 80-character UTF-16 hint, with no padding between them.
        /// </summary>
        public static int SizeOfAlarmInfo
        {
            get
            {
                return sizeof(Int16) * 3 + // ClassID + ObjectID + AlarmID
                    Marshal.SizeOf(typeof(SYSTEMTIME)) + // Time
                    sizeof(char) * 80; // HintText
            }
        }

        public static void PtrToAlarmInfo(IntPtr source, TAlarmInfo[] destination, int length)
        {
            // len steps from record to record by SizeOfAlarmInfo. In each record ClassID, ObjectID
            // and AlarmID are shorts at 0, 2 and 4. The SYSTEMTIME at 6 is converted by
            // SystemTimeToFileTime and then FromFileTimeUtc, so the stored time is taken as UTC.
            // The hint text after it is read to its first null.
            int len = 0;
            for (int i = 0; i < length; i++)
            {
                destination[i] = new TAlarmInfo();
                destination[i].ClassID = (EAlarmClassID)Marshal.ReadInt16(source, len);
                destination[i].ObjectID = Marshal.ReadInt16(source, len + sizeof(Int16));
                destination[i].AlarmID = Marshal.ReadInt16(source, len + sizeof(Int16) * 2);
                // Starts at 0 for each record before SystemTimeToFileTime fills it.
                long lTime = 0;
                WinApi.SystemTimeToFileTime(new IntPtr(source.ToInt64() + len + sizeof(Int16) * 3), ref lTime);
                destination[i].Time = DateTime.FromFileTimeUtc(lTime);
                destination[i].HintText = Marshal.PtrToStringUni(new IntPtr(source.ToInt64() + len + sizeof(Int16) * 3 + Marshal.SizeOf(typeof(SYSTEMTIME))));
                len += SizeOfAlarmInfo;
            }
        }

        /// <summary>
        /// Four shorts, two ints and a SYSTEMTIME, with no text.
        /// </summary>
        public static int SizeOfHistoryALMInfo
        {
            get
            {
                return sizeof(Int16) * 4 + // ClassID + ObjectID + AlarmID + Reserved
                    sizeof(int) + // Duration
                    sizeof(int) + // Clear
                    Marshal.SizeOf(typeof(SYSTEMTIME)); // Time
            }
        }

        public static void PtrToHistoryALMInfo(IntPtr source, THistoryALMInfo[] destination, int length)
        {
            // Record i starts at sizeTotal × i: the ClassID, ObjectID, AlarmID and Reserved shorts
            // are at 0, 2, 4 and 6, Duration at 8, the clear flag at 12 and the SYSTEMTIME at 16,
            // which is read as UTC like in PtrToAlarmInfo.
            const int SIZEOF_CHAR = sizeof(Int16);
            const int SIZEOF_INT = sizeof(Int32);
            int sizeTotal = SizeOfHistoryALMInfo;
            long lTime = 0;
            for (int i = 0; i < length; i++)
            {
                destination[i] = new THistoryALMInfo();
                Int16 classId = Marshal.ReadInt16(source, sizeTotal * i);
                destination[i].ClassID = (EAlarmClassID)classId;
                Int16 objectId = Marshal.ReadInt16(source, sizeTotal * i + SIZEOF_CHAR);
                // The short is read signed and cast to ushort, so a stored 0xFFFF becomes 65535,
                // not -1.
                destination[i].ObjectID = (ushort)objectId;
                Int16 AlarmID = Marshal.ReadInt16(source, sizeTotal * i + SIZEOF_CHAR * 2);
                destination[i].AlarmID = (ushort)AlarmID;
                Int16 reserved = Marshal.ReadInt16(source, sizeTotal * i + SIZEOF_CHAR * 3);
                destination[i].Reserved = (ushort)reserved;

                int Duration = (int)Marshal.ReadInt32(source, sizeTotal * i + SIZEOF_CHAR * 4);
                destination[i].Duration = Duration;
                int bCleared = (int)Marshal.ReadInt32(source, sizeTotal * i + SIZEOF_CHAR * 4 + SIZEOF_INT);
                // Any nonzero flag gives true.
                destination[i].Clear = Convert.ToBoolean(bCleared);

                WinApi.SystemTimeToFileTime(new IntPtr(source.ToInt64() + sizeTotal * i + SIZEOF_CHAR * 4 + SIZEOF_INT + SIZEOF_INT), ref lTime);
                destination[i].Time = DateTime.FromFileTimeUtc(lTime);
            }
        }

        /// <summary>
        /// 4 ints, 10 doubles, 32 reserved bytes and 2 ints: 16 + 80 + 32 + 8 = 136 bytes per
        /// block.
        /// </summary>
        public static int SizeOfNcBlockData
        {
            get
            {
                return Marshal.SizeOf(typeof(int)) * 4 + //Classid, OPCode, LineNo, SeqNo
                    Marshal.SizeOf(typeof(double)) * 10 + //Position, Center
                    32 + // 4 double reserved
                    Marshal.SizeOf(typeof(int)) * 2; // SrcFileNameHandle, CmdStringHandle
            }
        }

        // Note: you have to pre-allocate a buffer "TNcBlockData" for destination.
        public static void PtrToBlockData(IntPtr source, TNcBlockData[] destination, int nLength)
        {
            // Within each 136-byte block, ClassID is read from 4, OpCode from 8, six Position
            // doubles from 16, three Center doubles from 64, LineNo from 128 and SequenceNo from
            // 132. sizeof(long) and sizeof(double) are both 8, so the ten-double span counts as 80
            // bytes either way.
            int sizeOfBlockData = SizeOfNcBlockData;
            const int SIZEOF_INT = sizeof(int);
            const int SIZEOF_LONG = sizeof(long);
            const int Len_Position = 6;
            const int Len_Center = 3;

            for (int i = 0; i < nLength; i++)
            {
                destination[i] = new TNcBlockData();

                destination[i].ClassID = Marshal.ReadInt32(source, sizeOfBlockData * i + SIZEOF_INT);
                destination[i].OpCode = Marshal.ReadInt32(source, sizeOfBlockData * i + SIZEOF_INT * 2);
                destination[i].Position = new double[Len_Position];
                Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfBlockData * i + SIZEOF_INT * 4), destination[i].Position, 0, Len_Position);
                destination[i].Center = new double[Len_Center];
                Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfBlockData * i + SIZEOF_INT * 4 + sizeof(double) * Len_Position), destination[i].Center, 0, Len_Center);
                destination[i].LineNo = Marshal.ReadInt32(source, sizeOfBlockData * i + SIZEOF_INT * 4 + SIZEOF_LONG * 10 + 32);
                destination[i].SequenceNo = Marshal.ReadInt32(source, sizeOfBlockData * i + SIZEOF_INT * 4 + SIZEOF_LONG * 10 + 32 + SIZEOF_INT);
            }
        }

        /// <summary>
        /// Writes length ints back to back from destination with no header; source needs length
        /// entries.
        /// </summary>
        public static void CheckRegisterToPtr(int[] source, System.IntPtr destination, int length)
        {
            for (int i = 0; i < length; i++)
            {
                Marshal.WriteInt32(new System.IntPtr(destination.ToInt64() + i * Marshal.SizeOf(typeof(int))), source[i]);
            }
        }

        /// <summary>
        /// Three ints then nLength doubles: 12 + 8 × nLength bytes.
        /// </summary>
        public static int SizeOfIn_OCK_CalRobotConfigration(int nLength)
        {
            return Marshal.SizeOf(typeof(int)) * 3 +
                    Marshal.SizeOf(typeof(double)) * nLength;
        }

        /// <summary>
        /// Writes bIkMode, nID and nLength at 0, 4 and 8, then Input[i] at 12 + 8i. The loop runs
        /// over Input.Length, not nLength, so a block sized by
        /// SizeOfIn_OCK_CalRobotConfigration(nLength) holds it only when Input has at most nLength
        /// entries.
        /// </summary>
        public static void In_OCK_CalRobotConfigrationToPtr(int bIkMode, int nID, int nLength, double[] Input, IntPtr destination)
        {
            double[] tmpElement = new double[1];
            int sizeOfInt = sizeof(int);
            Marshal.WriteInt32(destination, bIkMode);
            Marshal.WriteInt32(destination, sizeOfInt, nID);
            Marshal.WriteInt32(destination, sizeOfInt * 2, nLength);

            for (int i = 0; i < Input.Length; i++)
            {
                tmpElement[0] = Input[i];
                Marshal.Copy(tmpElement, 0, new System.IntPtr(destination.ToInt64() + sizeOfInt * 3 + (i * Marshal.SizeOf(typeof(double)))), 1);
            }
        }

        /// <summary>
        /// Status, alarm id and one further int, then nLength doubles from byte 12.
        /// </summary>
        public static int SizeOfOut_OCK_CalRobotConfigration(int nLength)
        {
            return Marshal.SizeOf(typeof(int)) * 3 +
                    Marshal.SizeOf(typeof(double)) * nLength;
        }
        /// <summary>
        /// Get return data of Calculate Robot Configuration
        /// Consist of return, alarmID, data
        /// </summary>
        /// <param name="source">Poiter of source.</param>
        /// <param name="Output">Robot Calculate Output.</param>
        /// <param name="AlarmID"> Get the Alarm ID return by Calculate function.</param>
        /// <param name="nLength">Size of output</param>
        public static int PtrToOut_OCK_CalRobotConfigration(IntPtr source, ref double[] Output, ref int AlarmID, int nLength)
        {
            // Reads the status at 0 and the alarm id at 4. The int at 8 is skipped, and Output is
            // replaced by a new array of nLength doubles copied from byte 12 with no count check.
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            AlarmID = Marshal.ReadInt32(source, sizeOfInt);
            Output = new double[nLength];
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt * 3), Output, 0, nLength);
            return hr;
        }

        // Truncate from TXENGINECallback.dll
        public static int SIZEOFAxisVel()
        {
            // An int id and a 4-byte float: 8 bytes per entry, with no padding.
            return Marshal.SizeOf(typeof(int)) + //nId
            Marshal.SizeOf(typeof(float));//Velocity
        }

        /// <summary>
        /// Reads one entry at nOffset: the id there and the float 4 bytes later. The float is
        /// copied through a one-slot array because Marshal has no float reader, and destination
        /// receives a new struct.
        /// </summary>
        public static void PtrToAxisVel(IntPtr source, ref EventTriggerStruct.AxisVel destination, int nOffset)
        {
            EventTriggerStruct.AxisVel axis_vel = new EventTriggerStruct.AxisVel();
            int idOffset = nOffset;
            int velocityOffset = idOffset + sizeof(int);
            float[] velocity = new float[1];

            Marshal.Copy(new IntPtr(source.ToInt64() + velocityOffset), velocity, 0, 1);

            axis_vel.nID = (int)Marshal.ReadInt32(source, idOffset);
            axis_vel.nVelocity = (float)velocity[0];
            destination = axis_vel;
        }

        // Truncate from TXENGINECallback.dll
        public static int SIZEOFAxisPos()
        {
            // An axis id int and a float position: 8 bytes per entry.
            return Marshal.SizeOf(typeof(int)) + //nAxisID
            Marshal.SizeOf(typeof(float));//Pos
        }

        /// <summary>
        /// Does the same two-field read as PtrToAxisVel: the axis id at nOffset and the float
        /// position at nOffset + 4.
        /// </summary>
        public static void PtrToAxisPos(IntPtr source, ref EventTriggerStruct.PosInfo destination, int nOffset)
        {
            EventTriggerStruct.PosInfo posInfo = new EventTriggerStruct.PosInfo();
            int axisIdOffset = nOffset;
            int posOffset = axisIdOffset + sizeof(int);
            float[] pos = new float[1];

            Marshal.Copy(new IntPtr(source.ToInt64() + posOffset), pos, 0, 1);

            posInfo.nAxisID = (int)Marshal.ReadInt32(source, axisIdOffset);
            posInfo.Pos = (float)pos[0];

            destination = posInfo;
        }

        // Truncate from TXENGINECallback.dll
        public static int SIZEOFSrvCmd()
        {
            // An id int and a float command: 8 bytes per entry.
            return Marshal.SizeOf(typeof(int)) + //nId
            Marshal.SizeOf(typeof(float));//Command
        }

        /// <summary>
        /// Does the same two-field read as PtrToAxisVel: the id at nOffset and the float command at
        /// nOffset + 4.
        /// </summary>
        public static void PtrToSrvCmd(IntPtr source, ref EventTriggerStruct.SrvCmd destination, int nOffset)
        {
            EventTriggerStruct.SrvCmd srvCmd = new EventTriggerStruct.SrvCmd();
            int idOffset = nOffset;
            int CmdOffset = idOffset + sizeof(int);
            float[] cmd = new float[1];

            Marshal.Copy(new IntPtr(source.ToInt64() + CmdOffset), cmd, 0, 1);

            srvCmd.nID = (int)Marshal.ReadInt32(source, idOffset);
            srvCmd.nCommand = (float)cmd[0];
            destination = srvCmd;
        }

        /// <summary>
        /// The sum of the field sizes, 4 + 6 + 8 = 18 bytes, with no alignment padding.
        /// </summary>
        public static int SIZEOFDataHeader()
        {
            return  Marshal.SizeOf(typeof(uint)) + //DataType
                    Marshal.SizeOf(typeof(ushort)) * 3 + //Length, EventID, DataArg
                    Marshal.SizeOf(typeof(ulong));//TimeTick
        }

        /// <summary>
        /// Reads Length as 16 bits at ofs, TimeTick as 64 bits at ofs + 2, DataType at ofs + 10,
        /// EventID at ofs + 14 and DataArg at ofs + 16. This byte order is not the order in which
        /// SIZEOFDataHeader lists the fields, but it covers the same 18 bytes.
        /// </summary>
        public static void PtrToDataHeader(IntPtr source, ref EventTriggerStruct.DataHeader destination, int ofs)
        {
            EventTriggerStruct.DataHeader dataHeader = new EventTriggerStruct.DataHeader();
            dataHeader.Length = (ushort)Marshal.ReadInt16(source, ofs);
            dataHeader.TimeTick.QuadPart = (ulong)Marshal.ReadInt64(source, ofs + sizeof(ushort));
            dataHeader.DataType = (uint)Marshal.ReadInt32(source, ofs + sizeof(ushort) + sizeof(ulong));
            dataHeader.EventID = (ushort)Marshal.ReadInt16(source, ofs + sizeof(uint) + sizeof(ushort) + sizeof(ulong));
            dataHeader.DataArg = (ushort)Marshal.ReadInt16(source, ofs + sizeof(uint) + sizeof(ushort) * 2 + sizeof(ulong));

            destination = dataHeader;
        }

        /// <summary>
        /// Writes the start index and count, nLengthToPut value bytes, then the hold flag as one
        /// byte, 1 or 0: nLengthToPut = 3 puts the flag at byte 11.
        /// </summary>
        public static void OCK_PlcForceBitArrayToPtr(int nFirst, int nLengthToPut, byte[] values, bool bHold, IntPtr destination)
        {
            int offset = 0;
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int sizeOfByte = Marshal.SizeOf(typeof(byte));
            Marshal.WriteInt32(destination, offset, nFirst);
            offset += sizeOfInt;
            Marshal.WriteInt32(destination, offset, nLengthToPut);
            offset += sizeOfInt;
            for (int i = 0; i < nLengthToPut; i++)
            {
                Marshal.WriteByte(destination, offset, values[i]);
                offset += sizeOfByte;
            }
            Marshal.WriteByte(destination, offset, Convert.ToByte(bHold));
        }

        /// <summary>
        /// Marshal.SizeOf(bool) is 4, so this reserves three more bytes than the writer fills after
        /// the last value byte.
        /// </summary>
        public static int SizeOfOCK_PlcForceBitArrayToPtr(int nLengthToPut)
        {
            return (Marshal.SizeOf(typeof(int)) * 2)
                + (Marshal.SizeOf(typeof(byte)) * nLengthToPut)
                + Marshal.SizeOf(typeof(bool));         // bHold
        }
        #region SRI Related
        /// <summary>
        /// Four header bytes and 16 module records of 52 bytes each: 836 bytes.
        /// </summary>
        public static int SizeOfSriStationInfo
        {
            get
            {
                return sizeof(byte) * 4
                            + SizeOfSriModuleInfo * 16;
            }
        }

        /// <summary>
        /// Four bytes, an int, two 9-character UTF-16 strings of 18 bytes each and four shorts: 4 +
        /// 4 + 36 + 8 = 52 bytes.
        /// </summary>
        public static int SizeOfSriModuleInfo
        {
            get
            {
                return sizeof(byte) * 4
                            + sizeof(int) + sizeof(char) * 9 * 2 + sizeof(short) * 4;
            }
        }

        /// <summary>
        /// Reads nID and nModuleCount from bytes 0 and 1, then always decodes all 16 module
        /// records, whatever the count says. Module i starts at 4 + 52i: the slot, module, hardware
        /// and device-mode bytes are at +0 to +3, the serial number at +4, the firmware string at
        /// +8, the device type at +26, and the four shorts at +44, +46, +48 and +50.
        /// </summary>
        public static void PtrToSriStationInfo(IntPtr source, ref CallenoRemoteInterfaceStruct.TStationInfo lpOutput)
        {
            // SIZEOF_CHAR is one byte, the width of the single-byte fields, while szSIZE is the
            // 18-byte width of a 9-char UTF-16 slot.
            const int SIZEOF_CHAR = sizeof(byte);
            const int SIZEOF_SHORT = sizeof(short);
            const int SIZEOF_DWORD = sizeof(int);
            int szSIZE = sizeof(char) * 9;

            lpOutput = new CallenoRemoteInterfaceStruct.TStationInfo();
            lpOutput.moduleInfoArray = new CallenoRemoteInterfaceStruct.TModuleInfo[16];

            lpOutput.nID = Marshal.ReadByte(source);
            lpOutput.nModuleCount = Marshal.ReadByte(source, SIZEOF_CHAR);

            int offSet = 0;
            for (int i = 0; i < 16; i++)
            {
                offSet = SIZEOF_CHAR * 4 + SizeOfSriModuleInfo * i;
                lpOutput.moduleInfoArray[i] = new CallenoRemoteInterfaceStruct.TModuleInfo();
                lpOutput.moduleInfoArray[i].szFirmwareVer = "";
                lpOutput.moduleInfoArray[i].szDeviceType = "";

                //Key-In Data
                lpOutput.moduleInfoArray[i].nSlotID = Marshal.ReadByte(source, offSet);
                lpOutput.moduleInfoArray[i].nModuleID = Marshal.ReadByte(source, offSet + SIZEOF_CHAR);
                lpOutput.moduleInfoArray[i].nHardwareID = Marshal.ReadByte(source, offSet + SIZEOF_CHAR * 2);
                lpOutput.moduleInfoArray[i].nDeviceMode = Marshal.ReadByte(source, offSet + SIZEOF_CHAR * 3);
                lpOutput.moduleInfoArray[i].nSerialNo = Marshal.ReadInt32(source, offSet + SIZEOF_CHAR * 4);
                // Read to the first null char, so a value has to end inside its 9-char slot.
                lpOutput.moduleInfoArray[i].szFirmwareVer = Marshal.PtrToStringUni(new IntPtr(source.ToInt64() + offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD));
                lpOutput.moduleInfoArray[i].szDeviceType = Marshal.PtrToStringUni(new IntPtr(source.ToInt64() + offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE));
                lpOutput.moduleInfoArray[i].nRValue_Read = Marshal.ReadInt16(source, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2);
                lpOutput.moduleInfoArray[i].nRValue_Write = Marshal.ReadInt16(source, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2 + SIZEOF_SHORT);
                lpOutput.moduleInfoArray[i].nRValue_ReadSize = Marshal.ReadInt16(source, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2 + SIZEOF_SHORT * 2);
                lpOutput.moduleInfoArray[i].nRValue_WriteSize = Marshal.ReadInt16(source, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2 + SIZEOF_SHORT * 3);
            }
        }

        /// <summary>
        /// Writes the same layout that PtrToSriStationInfo reads; moduleInfoArray needs 16 entries.
        /// Null strings are skipped and the others are copied without a null, so a slot ends
        /// cleanly only in a zero-filled block with a value under 9 characters.
        /// </summary>
        public static void SriStationInfoToPtr(CallenoRemoteInterfaceStruct.TStationInfo lpInput, IntPtr destination)
        {
            const int SIZEOF_CHAR = sizeof(byte);
            const int SIZEOF_SHORT = sizeof(short);
            const int SIZEOF_DWORD = sizeof(int);
            int szSIZE = sizeof(char) * 9;

            Marshal.WriteByte(destination, lpInput.nID);
            Marshal.WriteByte(destination, SIZEOF_CHAR, lpInput.nModuleCount);

            int offSet = 0;
            //Key-In Data
            for (int i = 0; i < 16; i++)
            {
                offSet = SIZEOF_CHAR * 4 + SizeOfSriModuleInfo * i;
                Marshal.WriteByte(destination, offSet, lpInput.moduleInfoArray[i].nSlotID);
                Marshal.WriteByte(destination, offSet + SIZEOF_CHAR, lpInput.moduleInfoArray[i].nModuleID);
                Marshal.WriteByte(destination, offSet + SIZEOF_CHAR * 2, lpInput.moduleInfoArray[i].nHardwareID);
                Marshal.WriteByte(destination, offSet + SIZEOF_CHAR * 3, lpInput.moduleInfoArray[i].nDeviceMode);
                Marshal.WriteInt32(destination, offSet + SIZEOF_CHAR * 4, lpInput.moduleInfoArray[i].nSerialNo);
                if (lpInput.moduleInfoArray[i].szFirmwareVer != null)
                    Marshal.Copy(lpInput.moduleInfoArray[i].szFirmwareVer.ToCharArray(), 0, new IntPtr(destination.ToInt64() + offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD), lpInput.moduleInfoArray[i].szFirmwareVer.Length);
                if (lpInput.moduleInfoArray[i].szDeviceType != null)
                    Marshal.Copy(lpInput.moduleInfoArray[i].szDeviceType.ToCharArray(), 0, new IntPtr(destination.ToInt64() + offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE), lpInput.moduleInfoArray[i].szDeviceType.Length);
                Marshal.WriteInt16(destination, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2, lpInput.moduleInfoArray[i].nRValue_Read);
                Marshal.WriteInt16(destination, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2 + SIZEOF_SHORT, lpInput.moduleInfoArray[i].nRValue_Write);
                Marshal.WriteInt16(destination, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2 + SIZEOF_SHORT * 2, lpInput.moduleInfoArray[i].nRValue_ReadSize);
                Marshal.WriteInt16(destination, offSet + SIZEOF_CHAR * 4 + SIZEOF_DWORD + szSIZE * 2 + SIZEOF_SHORT * 3, lpInput.moduleInfoArray[i].nRValue_WriteSize);
            }
        }

        /// <summary>
        /// Two flag ints, 16 station selection ints and a 256-char path: 8 + 64 + 512 = 584 bytes.
        /// </summary>
        public static int SizeOfSriUpdateFirmwareParamIn
        {
            get
            {
                return sizeof(int) * 2 //bFwUpdateIsSendAll, bFwUpdateIsApply
                    + sizeof(int) * 16  //bSelectedStationId
                    + sizeof(char) * 256; //szFirmwareFilePath
            }
        }

        #endregion
        #region E-CAM

        /// <summary>
        /// Four ints, one feedrate double and nInLength × nNumOfData doubles: nInLength = 10 with
        /// nNumOfData = 2 gives 16 + 8 + 160 = 184 bytes.
        /// </summary>
        public static int SIZEOFECamProfilesParamsIn(int nInLength, int nNumOfData)
        {
            int nLengthOfTotalInputData
                = sizeof(int) * 4
                + sizeof(double) * 1 // Master_Feedrate
                + sizeof(double) * nInLength * nNumOfData; // MasterData

            return nLengthOfTotalInputData;
        }

        /// <summary>
        /// Writes nSlaveName, the per-set input length and nOutLength at 0, 4 and 8; the int at 12
        /// is not written, the feedrate double goes to 16, and all of InputData follows from 24.
        /// The per-set length is InputData.Length / nNumOfData by integer division, e.g. 20 values
        /// in 2 sets give 10, and nNumOfData = 0 throws DivideByZeroException.
        /// </summary>
        public static void In_OCK_NcGetECamProfilesParamsToPtr(
            int nSlaveName,
            int nOutLength, double MasterFeedrate, double[] InputData, int nNumOfData,
            IntPtr destination
        )
        {
            int sizeOfInt = sizeof(int);
            int sizeOfDouble = sizeof(double);
            int nInLn = InputData.Length / nNumOfData;
            // A one-slot array so that the feedrate can be written with Marshal.Copy.
            double[] FeedrateTmp = new double[1] { MasterFeedrate };

            // Set Len Info.
            Marshal.WriteInt32(destination, nSlaveName);
            Marshal.WriteInt32(destination, sizeOfInt, nInLn); //Input
            Marshal.WriteInt32(destination, sizeOfInt * 2, nOutLength);
            Marshal.Copy(FeedrateTmp, 0, new System.IntPtr(destination.ToInt64() + sizeOfInt * 4), 1);
            Marshal.Copy(InputData, 0, new System.IntPtr(destination.ToInt64() + sizeOfInt * 4 + sizeOfDouble), InputData.Length);
        }

        /// <summary>
        /// Status, returned length and two error ints, then nOutLength × nNumOfData doubles from
        /// byte 16.
        /// </summary>
        public static int SIZEOFECamProfilesParamsOut(int nOutLength, int nNumOfData)
        {
            int nLengthOfTotalReturnData
                = sizeof(int) * 4
                + sizeof(double) * nOutLength*nNumOfData;

           return nLengthOfTotalReturnData;
        }

        /// <summary>
        /// Reads the status, the returned per-set length and the two error fields, which reach
        /// ErrInfo even when the following check fails. A returned length other than nOutLength
        /// gives -1 and leaves OutData alone; otherwise OutputLen × nNumOfData doubles from byte 16
        /// are copied into OutData, which the caller must already have sized.
        /// </summary>
        public static int PtrToOut_OCK_NcGetECamProfilesParams(IntPtr source, int nOutLength, int nNumOfData,
            ref Calleno.OpenCNC.TECAMProfileErrorInfo ErrInfo, ref double[] OutData)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            int OutputLen = Marshal.ReadInt32(source, sizeOfInt); //Output
            ErrInfo.nErrCode = Marshal.ReadInt32(source, sizeOfInt * 2); //Error code
            ErrInfo.nErrFeature = Marshal.ReadInt32(source, sizeOfInt * 3); //Error features
            if (OutputLen != nOutLength)
                return -1;
            Marshal.Copy(new IntPtr(source.ToInt64() + sizeOfInt * 4), OutData,
                0, OutputLen * nNumOfData);

            return hr;
        }
        #endregion

        #region Serial Servo Codes
        /// <summary>
        /// An int number then one 84-byte schema: 88 bytes per entry.
        /// </summary>
        public static int SizeOfSerialParamSpec
        {
            get { return sizeof(int) + SizeOfSerialParamSchema; }
        }
        /// <summary>
        /// Eight single-byte fields, three ints and four 16-byte sub-schemas: 8 + 12 + 64 = 84
        /// bytes.
        /// </summary>
        public static int SizeOfSerialParamSchema
        {
            get { return sizeof(byte) * 8 + sizeof(int) * 3 + SizeOfSubSerialParamSchema * 4; }
        }
        /// <summary>
        /// Two shorts, four bytes and two ints: 16 bytes.
        /// </summary>
        public static int SizeOfSubSerialParamSchema
        {
            get { return sizeof(short) * 2 + sizeof(byte) * 4 + sizeof(int) * 2; }
        }

        public static void PtrToSerialParamSpec(int nLength, IntPtr pSource, ref List<SerialServoStruct.TSerialParamSpec> tSerialParamSpe)
        {
            // Entry i starts at 88i. Inside it nNo is at 0; the bytes nSize, nCount, nPermission,
            // nCommon, nSigned and nHex are at 4 to 9, and bytes 10 and 11 are not read; nMax,
            // nMin and nDefault are at 12, 16 and 20; and four 16-byte sub-schemas start at 24.
            // Each sub-schema has nStart and nEnd at +0 and +2, nPermission at +4, nMax at +8 and
            // nMin at +12.
            const int SIZE_CHAR = sizeof(byte);
            const int SIZE_SHORT = sizeof(short);
            const int SIZE_INT = sizeof(int);
            // These are field offsets inside a sub-schema: 4 for nPermission, 8 for nMax and 12
            // for nMin. nOffsetSubSerialParam works out to 24, where the first sub-schema begins
            // inside an entry.
            const int nSubSerialParamReserved = SIZE_SHORT * 2;
            const int nSubSerialParamReserved2 = SIZE_SHORT * 2 + SIZE_CHAR * 4;
            const int nSubSerialParamReserved3 = SIZE_SHORT * 2 + SIZE_CHAR * 4 + SIZE_INT;
            const int nOffsetSubSerialParam = SIZE_SHORT * 2 + SIZE_CHAR * 4 + SIZE_INT * 4;
            int nCurrentOffset = 0;
            int nSubOffset = 0;

            for (int i = 0; i < nLength; ++i)
            {
                SerialServoStruct.TSerialParamSpec tTmpVal = new SerialServoStruct.TSerialParamSpec();
                nCurrentOffset = SizeOfSerialParamSpec * i;

                // No
                tTmpVal.nNo = Marshal.ReadInt32(pSource, nCurrentOffset);

                // Param
                //nSize;
                tTmpVal.ParamSchema.nSize = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT);

                //nCount;
                tTmpVal.ParamSchema.nCount = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR);

                //nPermission;
                tTmpVal.ParamSchema.nPermission = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 2);

                // byte nCommon;            // Bit0 -> 0:Array,1:Single.
                // byte nSigned;            // 0:Unsigned,1:Signed
                // byte nHex;               // 1:Hex,0:Dec
                // byte[] nReserved = new byte[2]; // For the padding of C.
                tTmpVal.ParamSchema.nCommon = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 3);
                tTmpVal.ParamSchema.nSigned = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 4);
                tTmpVal.ParamSchema.nHex = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 5);
                // nReserved gets a fresh zeroed array instead of being read from the buffer.
                tTmpVal.ParamSchema.nReserved = new byte[2];

                //nMax;
                tTmpVal.ParamSchema.nMax = Marshal.ReadInt32(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 8);

                //nMin;
                tTmpVal.ParamSchema.nMin = Marshal.ReadInt32(pSource, nCurrentOffset + SIZE_INT * 2 + SIZE_CHAR * 8);

                //nDefault;
                tTmpVal.ParamSchema.nDefault = Marshal.ReadInt32(pSource, nCurrentOffset + SIZE_INT * 3 + SIZE_CHAR * 8);

                //tSubSerialParamSchema[]
                tTmpVal.ParamSchema.SubParam = new SerialServoStruct.TSubSerialParamSchema[4];
                for (int j = 0; j < 4; ++j)
                {
                    nSubOffset = nOffsetSubSerialParam + SizeOfSubSerialParamSchema * j;
                    tTmpVal.ParamSchema.SubParam[j] = new SerialServoStruct.TSubSerialParamSchema();
                    tTmpVal.ParamSchema.SubParam[j].nReserved = new byte[3];

                    //ushort 
                    int tmp2=0;
                    // Read signed then cast to UInt16, so a stored 0xFFFF arrives as 65535.
                    tmp2=Marshal.ReadInt16(pSource, nCurrentOffset+nSubOffset);
                    tTmpVal.ParamSchema.SubParam[j].nStart = (UInt16)tmp2;
                    tmp2=Marshal.ReadInt16(pSource, nCurrentOffset +  nSubOffset + SIZE_SHORT);
                    tTmpVal.ParamSchema.SubParam[j].nEnd = (UInt16)tmp2;

                    tTmpVal.ParamSchema.SubParam[j].nPermission = Marshal.ReadByte(pSource, nCurrentOffset + nSubOffset + nSubSerialParamReserved);

                    tTmpVal.ParamSchema.SubParam[j].nMax = Marshal.ReadInt32(pSource, nCurrentOffset + nSubOffset + nSubSerialParamReserved2);
                    tTmpVal.ParamSchema.SubParam[j].nMin = Marshal.ReadInt32(pSource, nCurrentOffset + nSubOffset + nSubSerialParamReserved3);
                }

                // The list is not cleared first, so repeated calls add to what it already holds;
                // it must not be null.
                tSerialParamSpe.Add(tTmpVal);
            }
        }
        /// <summary>
        /// An int number plus a 4-byte schema: 8 bytes per entry.
        /// </summary>
        public static int SizeOfSerialStateVarSpec
        {
            get { return sizeof(int) + SizeOfSerialStateVarSchema; }
        }
        public static int SizeOfSerialStateVarSchema
        {
            get { return sizeof(byte) * 4; }
        }

        /// <summary>
        /// Entry i starts at 8i: nNo is at 0, then the nSize, nCommon, nSigned and nHex bytes at 4
        /// to 7; each entry is appended to tStateVarSpecList without clearing it.
        /// </summary>
        public static void PtrToSerialStateVarSpec(int nLength, IntPtr pSource, ref List<SerialServoStruct.TSerialStateVarSpec> tStateVarSpecList)
        {
            const int SIZE_CHAR = sizeof(byte);
            const int SIZE_INT = sizeof(int);
            int nCurrentOffset = 0;

            for (int i = 0; i < nLength; ++i)
            {
                SerialServoStruct.TSerialStateVarSpec tTmpVal = new SerialServoStruct.TSerialStateVarSpec();
                nCurrentOffset = SizeOfSerialStateVarSpec * i;

                // No
                tTmpVal.nNo = Marshal.ReadInt32(pSource, nCurrentOffset);

                // Schema
                tTmpVal.StateVarSchema.nSize = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT);
                tTmpVal.StateVarSchema.nCommon = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR);
                tTmpVal.StateVarSchema.nSigned = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 2);
                tTmpVal.StateVarSchema.nHex = Marshal.ReadByte(pSource, nCurrentOffset + SIZE_INT + SIZE_CHAR * 3);

                tStateVarSpecList.Add(tTmpVal);
            }
        }

        #endregion

        /// <summary>
        /// One count then nCount X ints and nCount Y ints: nCount = 3 gives 4 × 7 = 28 bytes.
        /// </summary>
        public static int SizeOfIn_OCK_LASER_SetActualCentralLength(int nCount)
        {
            int SizeOfTotalInputData
                = sizeof(int) * (1+ 2*nCount);
                //nCount
                //ActualLength_X, ActualLength_Y
            return SizeOfTotalInputData;
        }
        /// <summary>
        /// The same size as the set block; in the reply the leading int is the status that
        /// PtrToOut_OCK_LASER_GetActualCentralLength reads.
        /// </summary>
        public static int SizeOfIn_OCK_LASER_GetActualCentralLength(int nCount)
        {
            int SizeOfTotalInputData
                = sizeof(int) * (1 + 2 * nCount);
            //nCount
            //ActualLength_X, ActualLength_Y
            return SizeOfTotalInputData;
        }
        /// <summary>
        /// Writes nCount at 0, then all X values, then all Y values: with nCount = 3, Y[0] lands at
        /// byte 16. Both arrays need nCount entries.
        /// </summary>
        public static void In_OCK_LASER_SetActualCentralLengthToPtr(int nCount, int[] ActualLength_X, int[] ActualLength_Y, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int nOffset = 0;
            Marshal.WriteInt32(destination, nOffset, nCount);
            nOffset += sizeOfInt;
            for (int i = 0; i < nCount; i++)
            {
                Marshal.WriteInt32(destination, nOffset, ActualLength_X[i]);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nCount; i++)
            {
                Marshal.WriteInt32(destination, nOffset, ActualLength_Y[i]);
                nOffset += sizeOfInt;
            }
        }
        /// <summary>
        /// Reads the status at 0, then nCount X values and nCount Y values. Both arrays must
        /// already hold nCount entries, because they are filled in place.
        /// </summary>
        public static void PtrToOut_OCK_LASER_GetActualCentralLength(IntPtr source, int nCount, ref int nhr, ref int[] ActualLength_X, ref int[] ActualLength_Y)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int nOffset = 0;
            nhr = Marshal.ReadInt32(source, nOffset);
            nOffset += sizeOfInt;
            for (int i = 0; i < nCount; i++)
            {
                ActualLength_X[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nCount; i++)
            {
                ActualLength_Y[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
        }
        /// <summary>
        /// Writes the count and the minimum and maximum angle at 0, 4 and 8, then ZPos from 12.
        /// ZPos.Length, not nZCount, sets how many values are written, so a block from
        /// SizeOfIn_OCK_LASER_SetZAxisInfo(nZCount) holds them only when ZPos has at most nZCount
        /// entries.
        /// </summary>
        public static void In_OCK_LASER_SetZAxisInfoToPtr(int nZCount, int nZAngleMin, int nZAngleMax, int[] ZPos, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int nOffset = 0;
            Marshal.WriteInt32(destination, nOffset, nZCount);
            nOffset += sizeOfInt;
            Marshal.WriteInt32(destination, nOffset, nZAngleMin);
            nOffset += sizeOfInt;
            Marshal.WriteInt32(destination, nOffset, nZAngleMax);
            nOffset += sizeOfInt;
            for (int i = 0; i < ZPos.Length; i++)
            {
                Marshal.WriteInt32(destination, nOffset, ZPos[i]);
                nOffset += sizeOfInt;
            }
        }
        /// <summary>
        /// Three header ints plus nZcount positions: 5 positions need 32 bytes.
        /// </summary>
        public static int SizeOfIn_OCK_LASER_SetZAxisInfo(int nZcount)
        {
            int SizeOfTotalInputData
                = sizeof(int) * (3 + nZcount);
            //nZCount
            //nZAngleMin
            //nZAngleMax
            //ZPos
            return SizeOfTotalInputData;
        }
        /// <summary>
        /// Reserves 4 + nCount ints, one more than PtrToOut_OCK_LASER_GetZAxisInfo reads.
        /// </summary>
        public static int SizeOfOut_OCK_LASER_GetZAxisInfo(int nCount)
        {
            int SizeOfTotalReturnData
                = sizeof(int) * (4 + nCount);
            return SizeOfTotalReturnData;
        }
        /// <summary>
        /// Reads the status and the minimum and maximum angle at 0, 4 and 8, then positions from
        /// 12. No count is read from the reply, so nZCount sets how many values fill the caller's
        /// ZPos, which needs that many entries.
        /// </summary>
        public static void PtrToOut_OCK_LASER_GetZAxisInfo(IntPtr source, ref int nhr, int nZCount, ref int nZAngleMin, ref int nZAngleMax, ref int[] ZPos)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int nOffset = 0;
            nhr = Marshal.ReadInt32(source, nOffset);
            nOffset += sizeOfInt;
            nZAngleMin = Marshal.ReadInt32(source, nOffset);
            nOffset += sizeOfInt;
            nZAngleMax = Marshal.ReadInt32(source, nOffset);
            nOffset += sizeOfInt;
            for (int i = 0; i < nZCount; i++)
            {
                ZPos[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
        }

        /// <summary>
        /// Reads the status at 0, then four blocks of nLayerCount ints in the order ScaleX, ScaleY,
        /// OffsetX, OffsetY: with nLayerCount = 2, OffsetX[0] is at byte 20. All four arrays are
        /// filled in place and need nLayerCount entries.
        /// </summary>
        public static void PtrToOut_OCK_LASER_GetScaleAndOffset(IntPtr source, ref int nhr, int nLayerCount, ref int[] nScaleX, ref int[] nScaleY, ref int[] nOffsetX, ref int[] nOffsetY)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int nOffset = 0;
            nhr = Marshal.ReadInt32(source, nOffset);
            nOffset += sizeOfInt;
            for (int i = 0; i < nLayerCount; i++)
            {
                nScaleX[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nLayerCount; i++)
            {
                nScaleY[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nLayerCount; i++)
            {
                nOffsetX[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nLayerCount; i++)
            {
                nOffsetY[i] = Marshal.ReadInt32(source, nOffset);
                nOffset += sizeOfInt;
            }
        }
        /// <summary>
        /// Writes nLayerCount at 0, then the four blocks in the same order the reader uses; each
        /// array needs nLayerCount entries.
        /// </summary>
        public static void In_OCK_LASER_SetScaleAndOffsetToPtr(int nLayerCount, int[] nScaleX, int[] nScaleY, int[] nOffsetX, int[] nOffsetY, IntPtr destination)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int nOffset = 0;
            Marshal.WriteInt32(destination, nOffset, nLayerCount);
            nOffset += sizeOfInt;
            for (int i = 0; i < nLayerCount; i++)
            {
                Marshal.WriteInt32(destination, nOffset, nScaleX[i]);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nLayerCount; i++)
            {
                Marshal.WriteInt32(destination, nOffset, nScaleY[i]);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nLayerCount; i++)
            {
                Marshal.WriteInt32(destination, nOffset, nOffsetX[i]);
                nOffset += sizeOfInt;
            }
            for (int i = 0; i < nLayerCount; i++)
            {
                Marshal.WriteInt32(destination, nOffset, nOffsetY[i]);
                nOffset += sizeOfInt;
            }
        }

        /// <summary>
        /// A count plus four ints per layer: nCount = 2 gives 36 bytes.
        /// </summary>
        public static int SizeOfIn_OCK_LASER_SetScaleAndOffset(int nCount)
        {
            int SizeOfTotalInputData
                = sizeof(int) * (1 + 4 * nCount);
            //nLayerCount
            //nScaleX, nScaleY, nOffsetX, nOffsetY
            return SizeOfTotalInputData;
        }
        /// <summary>
        /// The same size as the set block, with the status in place of the count.
        /// </summary>
        public static int SizeOfOut_OCK_LASER_GetScaleAndOffset(int nCount)
        {
            int SizeOfTotalReturnData
                = sizeof(int) * (1+ 4 * nCount);
            return SizeOfTotalReturnData;
        }

        /// <summary>
        /// A length int plus nSize bytes.
        /// </summary>
        public static int SizeOfLASER_PutDCTParam(int nSize)
        {
            int nLengthOfTotalInputData
                = Marshal.SizeOf(typeof(int))//length
                + nSize * Marshal.SizeOf(typeof(byte));//byte

            return nLengthOfTotalInputData;
        }

        /// <summary>
        /// Writes nSize at 0 and the first nSize bytes of data from 4, filling a block of
        /// SizeOfLASER_PutDCTParam(nSize) bytes; data needs nSize entries.
        /// </summary>
        public static void In_OCK_LASER_GetDCTParamToPtr(int nSize, byte[] data, IntPtr destination)
        {
            int nOffset = 0;
            Marshal.WriteInt32(destination, nOffset, nSize);
            nOffset += Marshal.SizeOf(typeof(int));
            int nByteSize = Marshal.SizeOf(typeof(byte));
            for (int i = 0; i < nSize; i++)
            {
                Marshal.WriteByte(destination, nOffset, data[i]);
                nOffset += nByteSize;
            }
        }

        /// <summary>
        /// A status int plus nSize bytes, the same size formula as the put block.
        /// </summary>
        public static int SizeOfLASER_GetDCTParam(int nSize)
        {
            int nLengthOfTotalInputData
                = Marshal.SizeOf(typeof(int))
                + nSize * Marshal.SizeOf(typeof(byte));

            return nLengthOfTotalInputData;
        }

        /// <summary>
        /// Reads the status at 0, then copies nSize bytes from 4 into the caller's data array in
        /// place; data needs nSize entries.
        /// </summary>
        public static void PtrToOut_OCK_LASER_GetDCTParam(IntPtr source, int nSize, ref int nhr, ref byte[] data)
        {
            int nOffset = 0;
            nhr = Marshal.ReadInt32(source, nOffset);
            nOffset += Marshal.SizeOf(typeof(int));
            int nByteSize = Marshal.SizeOf(typeof(byte));
            for (int i = 0; i < nSize; i++)
            {
                data[i] = Marshal.ReadByte(source, nOffset);
                nOffset += nByteSize;
            }
        }

        /// <summary>
        /// A status int then nLength_I + nLength_O entries of 64 bytes: 2 inputs and 3 outputs need
        /// 4 + 320 = 324 bytes.
        /// </summary>
        public static int SizeOfOCK_MapTableArray(int nLength_I, int nLength_O)
        {
            int nLengthOfTotalReturnData
                = Marshal.SizeOf(typeof(int))//hr
                + SizeOfMapTable * nLength_I //I
                + SizeOfMapTable * nLength_O; //O
            return nLengthOfTotalReturnData;
        }

        /// <summary>
        /// Two counts, then one 8-byte start-bit and bit-type pair per input and output entry: 2
        /// and 3 entries give 8 + 40 = 48 bytes.
        /// </summary>
        public static int SizeOfOCK_SaveTableArray(int nLength_I, int nLength_O)
        {
            int nLengthOfTotalInputData
                = Marshal.SizeOf(typeof(int))//length
                + Marshal.SizeOf(typeof(int))//length
                + SizeOfReadWriteTable * nLength_I//data
                + SizeOfReadWriteTable * nLength_O;//data
            return nLengthOfTotalInputData;
        }

        /// <summary>
        /// A success flag, a message id and a 16-byte ASCII message: 24 bytes.
        /// </summary>
        public static int SizeOfOCK_SaveTableOutArray()
        {
            int nLengthOfTotalInputData
                = Marshal.SizeOf(typeof(int))//SaveSuccess
                + Marshal.SizeOf(typeof(int))//Msg ID
                + 16;//szErrMsg char [16]
            return nLengthOfTotalInputData;
        }
        /// <summary>
        /// 64 bytes per entry: the 56-byte read-only part followed by the 8-byte read-write part.
        /// </summary>
        public static int SizeOfMapTable
        {
            get { return SizeOfReadOnlyTable + SizeOfReadWriteTable; }
        }
        /// <summary>
        /// 48 text bytes, which PtrToMapTable splits into a 32-byte name and a 16-byte port, plus
        /// the length and enable ints.
        /// </summary>
        public static int SizeOfReadOnlyTable
        {
            get { return 48 + sizeof(int) + sizeof(int); }
        }
        /// <summary>
        /// The start bit and bit type ints.
        /// </summary>
        public static int SizeOfReadWriteTable
        {
            get { return sizeof(int) + sizeof(int); }
        }
        /// <summary>
        /// Reads the status at 0 and hands the entries from 4 to PtrToMapTable, which splits them
        /// into the input and output arrays; both arrays must already be sized by the caller.
        /// </summary>
        public static int PtrToOCK_MapTableArray(IntPtr source, int nLength_I,int nLength_O,ref TMapTable[] MapTable_I, ref TMapTable[] MapTable_O)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            int hr = Marshal.ReadInt32(source);
            PtrToMapTable(new IntPtr(source.ToInt64() + sizeOfInt),nLength_I, nLength_O, ref MapTable_I, ref MapTable_O);
            return hr;
        }

        /// <summary>
        /// A first int equal to 0 means success, so bSaveSuccess is true only for 0. The message id
        /// is at 4, and the 16 bytes from 8 are decoded as ASCII into szErr, with trailing zero
        /// bytes kept as null chars.
        /// </summary>
        public static void PtrToOCK_SaveTableOutArray(IntPtr source, ref bool bSaveSuccess, ref int nMsgID, ref string szErr)
        {
            int bSucc = 0;
            int nMsgBufSize = 16;
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            bSaveSuccess = ((Marshal.ReadInt32(source) == bSucc) ? true : false);
            nMsgID = Marshal.ReadInt32(source, sizeOfInt);
            byte[] tmpByteBuffer =new byte[nMsgBufSize];
            for (int i = 0; i < nMsgBufSize; i++)
            {
                tmpByteBuffer[i] = Marshal.ReadByte(new IntPtr(source.ToInt64() + sizeOfInt + sizeOfInt), i);
            }
            szErr = System.Text.Encoding.ASCII.GetString(tmpByteBuffer, 0,tmpByteBuffer.Length);
        }
        /// <summary>
        /// Entry i starts at 64i with a 32-byte ASCII name and a 16-byte ASCII port, followed by
        /// nLength at 48, nEnable at 52, nStartBit at 56 and nBitType at 60. Both strings keep any
        /// zero padding as null chars.
        /// </summary>
        public static void PtrToMapTable(IntPtr source,int nLength_I, int nLength_O, ref TMapTable[] MapTable_I, ref TMapTable[] MapTable_O)
        {
            int totalLength = nLength_I + nLength_O;
            TMapTable[] tmpMapTable = new TMapTable[totalLength];
            int nSizeOfName = 32;
            int nSizeOfPort = 16;
            int nSizeOfInt = Marshal.SizeOf(typeof(int));
            
            for (int i = 0; i < totalLength; i++)
            {
                byte[] tmpByteName = new byte[nSizeOfName];
                for (int j = 0; j < nSizeOfName; j++)
                {
                    tmpByteName[j] = Marshal.ReadByte(new IntPtr(source.ToInt64() + SizeOfMapTable * i), j);
                }
                tmpMapTable[i].Table_RO.szName = System.Text.Encoding.ASCII.GetString(tmpByteName, 0, tmpByteName.Length);
                byte[] tmpBytePort = new byte[nSizeOfPort];
                for (int j = 0; j < nSizeOfPort; j++)
                {
                    tmpBytePort[j] = Marshal.ReadByte(new IntPtr(source.ToInt64() + nSizeOfName + SizeOfMapTable * i), j);
                }
                tmpMapTable[i].Table_RO.szPort = System.Text.Encoding.ASCII.GetString(tmpBytePort, 0, tmpBytePort.Length);

                tmpMapTable[i].Table_RO.nLength
                    = Marshal.ReadInt32(source, nSizeOfName + nSizeOfPort + SizeOfMapTable * i);
                tmpMapTable[i].Table_RO.nEnable
                    = Marshal.ReadInt32(source, nSizeOfName + nSizeOfPort + nSizeOfInt + SizeOfMapTable * i);
                tmpMapTable[i].Table_RW.nStartBit
                    = Marshal.ReadInt32(source, nSizeOfName + nSizeOfPort + nSizeOfInt + nSizeOfInt + SizeOfMapTable * i);
                tmpMapTable[i].Table_RW.nBitType
                    = Marshal.ReadInt32(source, nSizeOfName + nSizeOfPort + nSizeOfInt + nSizeOfInt + nSizeOfInt + SizeOfMapTable * i);
            }
            // The first nLength_I entries go to MapTable_I and the rest go to MapTable_O from
            // index 0: with 2 inputs, entry 3 becomes MapTable_O[1].
            for (int i = 0; i < totalLength; i++)
            {
                if (i < nLength_I)
                    MapTable_I[i] = tmpMapTable[i];
                else
                    MapTable_O[i-nLength_I] = tmpMapTable[i];
            }
            
        }

        /// <summary>
        /// Writes both counts at 0 and 4, then only the read-write pair of each entry: inputs from
        /// byte 8 and outputs after all inputs. With nLength_I = 2, the first output's nStartBit is
        /// at byte 24.
        /// </summary>
        public static void In_OCK_SaveTableArrayToPtr(IntPtr destination, int nLength_I, int nLength_O, TMapTable[] MapTable_I, TMapTable[] MapTable_O)
        {
            int sizeOfInt = Marshal.SizeOf(typeof(int));
            Marshal.WriteInt32(destination, nLength_I);
            Marshal.WriteInt32(destination, sizeOfInt, nLength_O);
            int i = 0;
            for (i = 0; i < nLength_I; i++)
            {
                Marshal.WriteInt32(destination, sizeOfInt * 2 + SizeOfReadWriteTable *i, MapTable_I[i].Table_RW.nStartBit);
                Marshal.WriteInt32(destination, sizeOfInt * 2 + sizeOfInt + SizeOfReadWriteTable * i, MapTable_I[i].Table_RW.nBitType);
            }
            int nOffSetToNextStep = sizeOfInt * 2 + SizeOfReadWriteTable * nLength_I;
            for (int j = 0; j < nLength_O; j++)
            {
                Marshal.WriteInt32(destination, nOffSetToNextStep + SizeOfReadWriteTable * j, MapTable_O[j].Table_RW.nStartBit);
                Marshal.WriteInt32(destination, nOffSetToNextStep + sizeOfInt + SizeOfReadWriteTable * j, MapTable_O[j].Table_RW.nBitType);
            }
        }

        /// <summary>
        /// Status and count ints then nLength doubles.
        /// </summary>
        public static int SizeOfOut_OCK_FrictionAdjust_GetData(int nLength)
        {
            return sizeof(int) * 2
                + sizeof(double) * nLength; // Data
        }
        /// <summary>
        /// Decodes only the header and returns 8 in offset; ParseGetDataToArry can then copy
        /// nReturnDataLength doubles from source + offset.
        /// </summary>
        public static void PtrToOut_OCK_FrictionAdjust_GetData(IntPtr source, ref int hr, ref int nReturnDataLength, ref int offset)
        {
            int sizeOfInt = sizeof(int);
            hr = Marshal.ReadInt32(source);
            nReturnDataLength = Marshal.ReadInt32(source, sizeOfInt);
            offset = sizeOfInt * 2;
        }

        /// <summary>
        /// Data is always a new array of nLength doubles copied from source + nOffset; nLength is
        /// not checked against the block's size.
        /// </summary>
        public static void ParseGetDataToArry(IntPtr source, int nLength, int nOffset, out double[] Data)
        {
            Data = new double[nLength];
            Marshal.Copy(new IntPtr(source.ToInt64() + nOffset), Data, 0, nLength);
        }
    }
}
