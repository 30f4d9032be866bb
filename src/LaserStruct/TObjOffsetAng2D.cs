using System;

namespace Calleno.OpenCNC.LaserStruct
{
    /// <summary>
    /// Offsets add to the object position and the CDB SCPos offset to give the robot's actual
    /// offset.
    /// </summary>
    public struct TObjOffsetAng2D
    {
        public Int32 nXOffset;	//Actual robot X-offset (um) = nXOffset + ObjX (Position, um) + X Offset (CDB SCPos)
        public Int32 nYOffset;	//Actual robot Y-offset (um) = nYOffset + ObjY (Position, um) + Y Offset (CDB SCPos) 
        public Int32 nCAngle;	//Actual robot angle C (000.0~359.9deg) = nCAngle*10 (degree) + ObjC (Position, up to 1000, then 100, 10,...) + C Offset (CDB SCPos)
    }
}
