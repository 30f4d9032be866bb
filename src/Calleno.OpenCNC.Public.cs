/*
 * Defines Vacant, a value whose IConvertible conversions return fixed results, and LOGFONT, a
 * managed copy of the Win32 logical font record. Vacant reports TypeCode.Empty. Its numeric
 * conversions give zero, ToBoolean gives false, ToString gives an empty string, ToType gives null
 * and ToDateTime gives the current time. The LOGFONT constructor takes height, style flags and a
 * face name, and sets every other field to its zero default.
 */
using System;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// 作為 null value 的特殊換行字元
    /// </summary>
    public struct Vacant : IConvertible
    {
        #region IConvertible Members
        /// <summary>
        /// Reporting TypeCode.Empty marks this value as having no data type.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Empty;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            return false;
        }

        private double GetDoubleValue()
        {
            return 0.0;
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return (byte)0;
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return (char)0;
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            // This is not a constant: every call reads the clock, so two conversions of the same
            // Vacant can return different times.
            return DateTime.Now;
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            decimal tempDecimal = new decimal(0);
            return tempDecimal;
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return (double)0.0;
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return (short)0;
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return (int)0;
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return (long)0;
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return (sbyte)0;
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return (float)0.0;
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return "";
        }

        /// <summary>
        /// Returns null whatever target type is asked for.
        /// </summary>
        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return null;
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return (ushort)0;
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return (uint)0;
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return (ulong)0;
        }
        #endregion
    }
    
    /// <summary>
    /// Win32 命名不遵守 C# Public Const 命名規則非常醜，所以把結構放到這裡
    /// </summary>
    unsafe internal struct LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;

        /// <summary>
        /// Size of the native face-name buffer in characters. The constructor stores FaceName
        /// exactly as it is passed in.
        /// </summary>
        public const int LF_FACESIZE = 32;
        public string lfFaceName;

        public LOGFONT(int Height, byte Bold, byte Italic, byte Underline, byte StrikeOut, string FaceName)
        {
            lfHeight = Height;
            lfWidth = 0;
            lfEscapement = 0;
            lfOrientation = 0;
            // Any nonzero Bold maps to weight 700 and zero maps to 400, so a Bold of 1 or 255 both
            // give 700.
            lfWeight = Bold != 0 ? 700 : 400;
            lfItalic = Italic;
            lfUnderline = Underline;
            lfStrikeOut = StrikeOut;
            // Width, escapement, orientation and the remaining byte fields are zero, which selects
            // the default for each.
            lfCharSet = 0;  //ANSI_CHARSET == 0
            lfOutPrecision = 0; //OUT_DEFAULT_PRECIS == 0
            lfClipPrecision = 0;    //CLIP_DEFAULT_PRECIS == 0
            lfQuality = 0; //DEFAULT_QUALITY == 0
            lfPitchAndFamily = 0; //DEFAULT_PITCH ==  0 ,FF_DONTCARE == 0
            lfFaceName = FaceName;
        }
    }
}
//$INSERT_ENDOFFILE$
