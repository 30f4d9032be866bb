/*
 * Turns path segments, cuboids and view changes into numeric commands for the base control. Each
 * public method checks Handle, packs its arguments into a float array in a fixed order, and passes
 * it with an OC3DM command code to Msg_PutFloats. ClearPipe and Reset carry no data and use
 * Msg_ExecuteAction instead. No geometry or view state is kept in this class, and calls made while
 * Handle is zero are dropped.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Calleno.OpenCNC.Vector;

namespace Calleno.OpenCNC.Forms
{
    public class OC3DSimu : Control
    {
        /// <summary>
        /// The consecutive codes 1825 to 1837 each name one command, and each method pairs its code
        /// with its own float layout.
        /// </summary>
        const Int32 OC3DM_SHIFTX = 1825;
        const Int32 OC3DM_SHIFTY = 1826;
        const Int32 OC3DM_SHIFTZ = 1827;
        const Int32 OC3DM_ROTATEX = 1828;
        const Int32 OC3DM_ROTATEY = 1829;
        const Int32 OC3DM_ROTATEZ = 1830;
        const Int32 OC3DM_SETXYZLENGTH = 1831;
        const Int32 OC3DM_ADDTUBE = 1832;
        const Int32 OC3DM_ADDCURVEDTUBE = 1833;
        const Int32 OC3DM_CLEARPIPE = 1834;
        const Int32 OC3DM_SCALE = 1835;
        const Int32 OC3DM_RESET = 1836;
        const Int32 OC3DM_ADDCUBOID = 1837;

        public OC3DSimu() : base("WC_OC3DSimu")
        {
        }

        public void AddTube(Vector3 start, Vector3 end, Color clrPath, float fDiameter)
        {
            // A call made before the handle exists does nothing, so a segment added then is lost
            // rather than queued.
            if (Handle == IntPtr.Zero)
                return;
            // Eight floats: start x, y, z, then end x, y, z, then colour, then diameter. The
            // colour goes as its ARGB integer converted to float, so opaque red, 0xFFFF0000 or
            // -65536, becomes -65536.0.
            float[] fArray = new float[]{
                start.X, start.Y, start.Z,
                end.X, end.Y, end.Z,
                (float)clrPath.ToArgb(), fDiameter,
            };

            Msg_PutFloats(OC3DM_ADDTUBE, fArray);
        }

        public void AddCurvedTube(Vector3 start, Vector3 end, Vector3 center, Color clrPath, float fDiameter)
        {
            if (Handle == IntPtr.Zero)
                return;

            // Eleven floats: the AddTube layout with the centre point inserted after the end point
            // and before colour and diameter.
            float[] fArray = new float[]{
                start.X, start.Y, start.Z,
                end.X, end.Y, end.Z,
                center.X, center.Y, center.Z,
                (float)clrPath.ToArgb(), fDiameter,
            };

            Msg_PutFloats(OC3DM_ADDCURVEDTUBE, fArray);
        }

        public void AddCuboid(Vector3 start, Vector3 end, float nHight, float nWidth, Color color)
        {
            if (Handle == IntPtr.Zero)
                return;

            // Nine floats with height and width before the colour, so colour comes last here,
            // unlike the tube layouts.
            float[] fArray = new float[]{
                start.X, start.Y, start.Z,
                end.X, end.Y, end.Z,nHight,
                nWidth,(float)color.ToArgb(),
            };

            Msg_PutFloats(OC3DM_ADDCUBOID, fArray);
        }

        public void ClearPipe()
        {
            if (Handle == IntPtr.Zero)
                return;

            // The command code alone names the action.
            Msg_ExecuteAction(OC3DM_CLEARPIPE);
        }

        public void Scale(float fScale)
        {
            if (Handle == IntPtr.Zero)
                return;

            // Even a single value is wrapped in an array, since Msg_PutFloats takes an array.
            float[] fArray = new float[] { fScale };
            Msg_PutFloats(OC3DM_SCALE, fArray);
        }

        public void ShiftX(float fDistance)
        {
            if (Handle == IntPtr.Zero)
                return;

            float[] fArray = new float[] { fDistance };
            Msg_PutFloats(OC3DM_SHIFTX, fArray);
        }

        public void ShiftY(float fDistance)
        {
            if (Handle == IntPtr.Zero)
                return;

            float[] fArray = new float[] { fDistance };
            Msg_PutFloats(OC3DM_SHIFTY, fArray);
        }

        public void ShiftZ(float fDistance)
        {
            if (Handle == IntPtr.Zero)
                return;

            float[] fArray = new float[] { fDistance };
            Msg_PutFloats(OC3DM_SHIFTZ, fArray);
        }

        public void RotateX(float fRadian)
        {
            if (Handle == IntPtr.Zero)
                return;

            float[] fArray = new float[] { fRadian };
            // The angle is passed through as given, with no unit conversion.
            Msg_PutFloats(OC3DM_ROTATEX, fArray);
        }

        public void RotateY(float fRadian)
        {
            if (Handle == IntPtr.Zero)
                return;

            float[] fArray = new float[] { fRadian };
            Msg_PutFloats(OC3DM_ROTATEY, fArray);
        }

        public void RotateZ(float fRadian)
        {
            if (Handle == IntPtr.Zero)
                return;

            float[] fArray = new float[] { fRadian };
            Msg_PutFloats(OC3DM_ROTATEZ, fArray);
        }

        public void Reset()
        {
            if (Handle == IntPtr.Zero)
                return;

            Msg_ExecuteAction(OC3DM_RESET);
        }

        public void SetXYZLength(float fX, float fY, float fZ)
        {
            if (Handle == IntPtr.Zero)
                return;

            // The three lengths go in x, y, z order.
            float[] fArray = new float[] { fX, fY, fZ };
            Msg_PutFloats(OC3DM_SETXYZLENGTH, fArray);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // This only forwards to the base class and does no setup of its own.
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Every window event reported through this hook is ignored.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
        }
    }

}
