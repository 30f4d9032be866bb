/*
 * Holds a fixed description of one CNC device: its type, number, axis group, value format and
 * coordinate ID. Every shorter constructor chains to the five-argument one, filling group 0,
 * format LONG and coordinate ID 0 for whatever it omits, and no shown member changes the fields
 * afterwards.
 */
namespace Calleno.OpenCNC
{
    public class CncDeviceObject
    {
        private int m_nNo;
        private byte m_nGroupID;
        private byte m_nDeviceType;
        private byte m_nFormat;
        private byte m_nCoordID;

        public CncDeviceObject(EDevice_Type EDevType, int nNo, byte nGroupID, EOcVariantType EVarType, byte nCoordID)
        {
            // The enums are stored as bytes; in an unchecked context the cast keeps only the low 8
            // bits, so underlying values above 255 would not be kept.
            m_nDeviceType = (byte)EDevType;
            m_nNo = nNo;
            m_nGroupID = nGroupID;
            m_nFormat = (byte)EVarType;
            m_nCoordID = nCoordID;
        }

        public CncDeviceObject(EDevice_Type EDevType, int nNo, byte nGroupID, EOcVariantType EVarType)
            : this(EDevType, nNo, nGroupID, EVarType, 0)
        {
        }

        /// <summary>
        /// If no variant type is given, the format defaults to LONG and the coordinate ID defaults
        /// to 0.
        /// </summary>
        public CncDeviceObject(EDevice_Type EDevType, int nNo, byte nGroupID)
            : this(EDevType, nNo, nGroupID, EOcVariantType.LONG, 0)
        {

        }

        public CncDeviceObject(EDevice_Type EDevType, int nNo)
            : this(EDevType, nNo, 0, EOcVariantType.LONG, 0)
        {
        }

        /// <summary>
        /// The parameterless form gives device type NOT_DEFINE and number 0.
        /// </summary>
        public CncDeviceObject():this(EDevice_Type.NOT_DEFINE,0,0,EOcVariantType.LONG,0)
        {
        }

        public int No { get { return m_nNo; } }
        public byte AxisGroupID { get { return m_nGroupID; } }
        public byte DeviceType { get { return m_nDeviceType; } }
        public byte Format { get { return m_nFormat; } }
        public byte CoordID { get { return m_nCoordID; } }
    }
}
