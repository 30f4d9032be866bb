/*
 * Draws a circular deviation plot for one curve of XY points. Each point is turned into a radius
 * and an angle about the origin, and the average radius and the spread of deviations are computed.
 * Each point is then plotted around a fixed big circle, with its deviation from the average
 * magnified. AddCurve runs ProcessDataPoints, then FitToBestResolution picks a scale from the
 * resolution table, then ProcessResolution maps the points to pixels. Draw paints the rings,
 * labels and mapped polyline onto the bitmap inherited from OCGraph. ZoomIn and ZoomOut step
 * through the same table and redraw.
 */
using System;

using System.Collections.Generic;


using System.Drawing;

using System.Windows.Forms;

using System.Drawing.Drawing2D;

namespace Calleno.OpenCNC.Forms
{
    /// <summary>
    /// Holds a single curve: a later AddCurve replaces the earlier one. The base class curve list
    /// stays unused, because AddCurve and Clear are overridden without calling the base versions.
    /// </summary>
    public class OCBallBar : OCGraph
    {
        /// <summary>
        /// Polar form of one input point, taken after X is negated: Radius is the distance from the
        /// origin and Angle is in radians in [0, 2π).
        /// </summary>
        struct TBallBarPoint
        {
            public double Radius;
            public double Angle;
        }

        /// <summary>
        /// The order matches m_ResolutionTable, so a value cast to int is an index into that table,
        /// from the finest entry to the coarsest.
        /// </summary>
        enum EResolution
        {
            RES_1um,
            RES_2um,
            RES_5um,
            RES_10um,
            RES_20um
        };

        /// <summary>
        /// The base constructor already calls this overridden InitVariable through InitComponent,
        /// and this second call repeats the same setup. The first call works because derived field
        /// initializers such as m_ResolutionTable run before the base constructor.
        /// </summary>
        public OCBallBar(int nWidth, int nHeight)
            : base(nWidth, nHeight)
        {
            InitVariable();
        }

        /// <summary>
        /// Paints over whatever the bitmap already holds. ReDraw clears first, so a caller drawing
        /// again after AddCurve must clear too, or the old strokes remain.
        /// </summary>
        public override void Draw()
        {
            DrawCircle();
            DrawLabel();

            // Without a curve only the rings and labels are drawn, and m_MappedDataPoints is still
            // null.
            if (m_BallBarPointList.Count != 0)
            {
                Pen pen = new Pen(m_BallBarCurve.Color, m_BallBarCurve.Width);
                m_Graph.DrawLines(pen, m_MappedDataPoints);
                pen.Dispose();
            }

            m_Picture.Image = m_Bitmap;
            m_Picture.BringToFront();
        }

        /// <summary>
        /// Null or empty point lists are ignored and the current curve stays. The order matters:
        /// the average and maximum deviation from ProcessDataPoints feed FitToBestResolution, whose
        /// scale ProcessResolution needs. Nothing is drawn here; call Draw afterwards.
        /// </summary>
        public override void AddCurve(OCCurve Curve)
        {
            if (Curve.DataPoints == null)
            {
                return;
            }

            if (Curve.DataPoints.Count == 0)
            {
                return;
            }

            m_BallBarCurve = Curve;

            m_BallBarPointList = ProcessDataPoints(Curve.DataPoints);
            FitToBestResolution();
            ProcessResolution();
        }

        /// <summary>
        /// Erases only the bitmap. The curve, its statistics and the chosen resolution stay, so a
        /// following Draw repaints the same plot.
        /// </summary>
        public override void Clear()
        {
            Graphics g = Graphics.FromImage(m_Bitmap);
            g.Clear(m_Picture.BackColor);
            m_Picture.Image = m_Bitmap;
            m_Picture.BringToFront();
            g.Dispose();
        }

        /// <summary>
        /// Moves to the next coarser table entry, so each ring stands for more units and the curve
        /// stays closer to the big circle; at the coarsest entry it does nothing. Example with
        /// m_DeltaRadius 20: going from 5 to 10 changes the scale from 4 to 2 pixels per unit.
        /// </summary>
        public void ZoomOut()
        {
            if (m_nResolution < (int)EResolution.RES_20um)
            {
                m_nResolution++;

                m_ScaleFactor = m_DeltaRadius / m_ResolutionTable[m_nResolution];
                ReDraw();
            }

        }
        /// <summary>
        /// Moves to the next finer entry, which magnifies the deviations; at the finest entry it
        /// does nothing.
        /// </summary>
        public void ZoomIn()
        {
            if (m_nResolution > (int)EResolution.RES_1um)
            {
                m_nResolution--;

                m_ScaleFactor = m_DeltaRadius / m_ResolutionTable[m_nResolution];
                ReDraw();
            }
        }


        /// <summary>
        /// Units per ring gap at the current zoom, read from the table rather than the enum index.
        /// </summary>
        public int Resolution
        {
            get
            {
                return m_ResolutionTable[m_nResolution];
            }
        }

        /// <summary>
        /// Max minus min of the absolute deviations from the average radius, as set by
        /// ProcessDataPoints; 0 before any curve is added.
        /// </summary>
        public double RoundNess
        {
            get
            {
                return m_Roundness;
            }
        }


        /// <summary>
        /// Takes effect on the next Draw; setting it does not repaint.
        /// </summary>
        public Color CircleColor
        {
            get
            {
                return m_CircleColor;
            }
            set
            {
                m_CircleColor = value;
            }
        }

        /// <summary>
        /// Mean distance of the input points from the origin; it reads 10000 until a curve has been
        /// added.
        /// </summary>
        public double AverageRadius
        {
            get
            {
                return m_AvgRadius;
            }
        }

        /// <summary>
        /// Prefix of the left and right axis labels; DrawLabel appends + and -.
        /// </summary>
        public string XLineTitle
        {
            set
            {
                m_szXLineTitle = value;
            }
        }

        public string YLineTitle
        {
            set
            {
                m_szYLineTitle = value;
            }
        }

        /// <summary>
        /// Remaps the points with the current m_ScaleFactor before clearing and drawing, so the new
        /// zoom shows on the picture.
        /// </summary>
        private void ReDraw()
        {
            ProcessResolution();

            Clear();
            Draw();
        }



        /// <summary>
        /// Flips the sign of X before converting each point, so positive X lands on the left, where
        /// DrawLabel puts X+. Y keeps its sign, and since screen Y grows downward, positive Y lands
        /// at the bottom beside Y+. Also sets m_AvgRadius, m_Roundness and m_MaxDeltaR. AddCurve
        /// guarantees at least one point, so the average never divides by zero.
        /// </summary>
        private List<TBallBarPoint> ProcessDataPoints(List<Point> PointList)
        {
            List<TBallBarPoint> BallBarPointList = new List<TBallBarPoint>();
            double TotalRadius = 0;
            for (int i = 0; i < PointList.Count; i++)
            {
                TBallBarPoint Temp = new TBallBarPoint();

                int X = -1 * PointList[i].X;
                Temp.Radius = RadiusXY(X, PointList[i].Y);
                Temp.Angle = RadianXY(X, PointList[i].Y);
                BallBarPointList.Add(Temp);
                TotalRadius += Temp.Radius;
            }

            //Average Radius = average radius;
            m_AvgRadius = TotalRadius / PointList.Count;

            //Process Delta R and Roundness
            double MaxDelta = 0f;
            // Example: radii 98, 100 and 102 average 100, with absolute deviations 2, 0 and 2, so
            // MaxDelta is 2, MinDelta is 0 and the roundness is 2.
            double MinDelta = 999.999;
            for (int i = 0; i < BallBarPointList.Count; i++)
            {
                //Deltal R
                double temp = Math.Abs(BallBarPointList[i].Radius - m_AvgRadius);

                MaxDelta = Math.Max(temp, MaxDelta);
                MinDelta = Math.Min(temp, MinDelta);
            }

            m_Roundness = MaxDelta - MinDelta; //Range of Delta R 
            m_MaxDeltaR = MaxDelta;
            return BallBarPointList;
        }

        /// <summary>
        /// The big circle of radius m_nRadius stands for the average radius; each deviation is
        /// multiplied by m_ScaleFactor pixels per unit and added to it. Example with m_nRadius 250
        /// and scale 4: a point 3 units outside the average is plotted 262 pixels from the center
        /// at its own angle.
        /// </summary>
        private void ProcessResolution()
        {
            if (m_BallBarPointList.Count == 0)
            {
                return;
            }

            double Radius;
            double TempDeltaR;
            double TempAng;
            Point[] points = new Point[m_BallBarPointList.Count];

            for (int j = 0; j < m_BallBarPointList.Count; j++)
            {
                TempDeltaR = m_BallBarPointList[j].Radius - m_AvgRadius;
                TempAng = m_BallBarPointList[j].Angle;
                Radius = (m_nRadius) + m_ScaleFactor * (TempDeltaR);
                points[j].X = m_nCenterPoint.X + Convert.ToInt32(Radius * Math.Cos(TempAng));
                points[j].Y = m_nCenterPoint.Y + Convert.ToInt32(Radius * Math.Sin(TempAng));
            }

            m_MappedDataPoints = points;
        }
        private void FitToBestResolution()
        {
            for (int i = 0; i < m_ResolutionTable.Length; i++)
            {
                int TempScale = m_ResolutionTable[i];

                // This picks the finest resolution whose largest deviation spans at most the 5 rings
                // on each side of the big circle. If none fits, the previous scale stays.
                if (m_MaxDeltaR / TempScale <= ONE_DIRECTION_GRID_NUM)
                {
                    // Example: an m_MaxDeltaR of 23 gives 23, 11.5 and then 4.6 for the entries 1,
                    // 2 and 5, so index 2 is chosen and the scale becomes m_DeltaRadius / 5.
                    m_ScaleFactor = m_DeltaRadius / TempScale;
                    m_nResolution = i;

                    return;
                }
            }
        }

        /// <summary>
        /// Ring i has radius m_InitRadius + i * m_DeltaRadius for i from 0 to 10. Ring 5 equals
        /// m_nRadius up to integer rounding, so five rings lie inside the big circle and five
        /// outside, matching ONE_DIRECTION_GRID_NUM.
        /// </summary>
        private void DrawCircle()
        {
            Pen BallBarPen = new Pen(m_CircleColor, 2.0f);
            Pen GridLinePen = new Pen(m_GridLineColor, 1.0f);
            Pen TwoLinePen = new Pen(m_GridLineColor, 0.5f);
            TwoLinePen.DashStyle = DashStyle.Dash;


            Point startpt = new Point();
            Point endpt = new Point();

            //Draw Big Circle
            m_Graph.DrawEllipse(BallBarPen, m_nCenterPoint.X - m_nRadius, m_nCenterPoint.Y - m_nRadius, m_nDiameter, m_nDiameter);

            //Draw grid line 10 circle 
            for (int i = 0; i < 11; i++)
            {
                double r = m_InitRadius + m_DeltaRadius * i;
                // Each ring is drawn as eight short chords centered on the 45-degree directions.
                // The half angle asin(m_DeltaRadius / r) makes every chord 2 * m_DeltaRadius long
                // whatever the ring radius. Because m_InitRadius is 7.5 times m_DeltaRadius for
                // any width, the Asin argument never exceeds 1/7.5.
                double halfTheta = Math.Asin(m_DeltaRadius / r);
                for (int j = 0; j < 8; j++)
                {
                    double dTheta = (j * 45) * Math.PI / 180;
                    startpt.X = m_nCenterPoint.X + Convert.ToInt32(r * Math.Cos(dTheta + halfTheta));
                    startpt.Y = m_nCenterPoint.Y + Convert.ToInt32(r * Math.Sin(dTheta + halfTheta));

                    endpt.X = m_nCenterPoint.X + Convert.ToInt32(r * Math.Cos(dTheta - halfTheta));
                    endpt.Y = m_nCenterPoint.Y + Convert.ToInt32(r * Math.Sin(dTheta - halfTheta));
                    m_Graph.DrawLine(GridLinePen, startpt.X, startpt.Y, endpt.X, endpt.Y);
                }
            }

            //Horizonatal line
            startpt.X = 0;
            // The dashed axes cross at the control center, which is also m_nCenterPoint.
            startpt.Y = m_nHeight / 2;
            endpt.X = m_nWidth;
            endpt.Y = m_nHeight / 2;
            m_Graph.DrawLine(TwoLinePen, startpt.X, startpt.Y, endpt.X, endpt.Y);

            //Vertical line
            startpt.X = m_nWidth / 2;
            startpt.Y = 0;
            endpt.X = startpt.X;
            endpt.Y = m_nHeight;
            m_Graph.DrawLine(TwoLinePen, startpt.X, startpt.Y, endpt.X, endpt.Y);

            BallBarPen.Dispose();
            GridLinePen.Dispose();
            TwoLinePen.Dispose();
        }

        /// <summary>
        /// Puts X+ on the left, X- on the right, Y+ at the bottom and Y- at the top, matching the
        /// mirrored X and the downward screen Y used when the points were mapped.
        /// </summary>
        private void DrawLabel()
        {
            int middle_x = m_nWidth * 3 / 9;
            int middle_y = m_nHeight * 3 / 9;
            m_Graph.DrawString(m_szXLineTitle + "+", m_LabelFont, m_Brush, 5, middle_y);
            m_Graph.DrawString(m_szXLineTitle + "-", m_LabelFont, m_Brush, m_nWidth - 20, middle_y);
            m_Graph.DrawString(m_szYLineTitle + "+", m_LabelFont, m_Brush, middle_x, m_nHeight - 20);
            m_Graph.DrawString(m_szYLineTitle + "-", m_LabelFont, m_Brush, middle_x, 5);
        }

        /// <summary>
        /// Gives the same angle as Math.Atan2(y, x) shifted into [0, 2π), found quadrant by
        /// quadrant with Atan of positive ratios. Example: (-1, 1) gives π - atan(1) = 3π/4. The
        /// origin returns 0.
        /// </summary>
        private double RadianXY(double x, double y)
        {
            if (x == 0 && y == 0)
            {
                return 0;
            }

            if (x > 0 && y == 0)
            {
                return 0;
            }

            if (x == 0 && y > 0)
            {
                return (Math.PI / 2);
            }

            if (x < 0 && y == 0)
            {
                return Math.PI;
            }

            if (x == 0 && y < 0)
            {
                return (Math.PI * 3 / 2);
            }

            if (x > 0 && y > 0)
            {
                return Math.Atan(y / x);
            }

            if (x < 0 && y > 0)
            {
                return Math.PI - Math.Atan(y / (-x));
            }

            if (x < 0 && y < 0)
            {
                return Math.PI + Math.Atan((-y) / (-x));
            }

            if (x > 0 && y < 0)
            {
                return Math.PI * 2 - Math.Atan((-y) / x);
            }

            return 0;
        }

        private double RadiusXY(double x, double y)
        {
            return Math.Sqrt(x * x + y * y);
        }

        private List<TBallBarPoint> m_BallBarPointList = new List<TBallBarPoint>();

        /// <summary>
        /// Units per ring gap, indexed by m_nResolution in EResolution order.
        /// </summary>
        private int[] m_ResolutionTable = { 1, 2, 5, 10, 20 };
        /// <summary>
        /// Pixel points from ProcessResolution, one per entry of m_BallBarPointList.
        /// </summary>
        private Point[] m_MappedDataPoints;
        private Point m_nCenterPoint;
        private Color m_CircleColor;
        private OCCurve m_BallBarCurve;

        private int m_nDiameter;
        private int m_nRadius;
        private int m_nResolution;

        /// <summary>
        /// Pixel gap between neighbouring rings.
        /// </summary>
        private double m_DeltaRadius;
        private double m_InitRadius;
        /// <summary>
        /// Pixels per data unit: m_DeltaRadius divided by the current table entry, so one ring gap
        /// equals one resolution step.
        /// </summary>
        private double m_ScaleFactor;
        /// <summary>
        /// Largest absolute deviation from the average radius; FitToBestResolution reads it.
        /// </summary>
        private double m_MaxDeltaR;
        private double m_AvgRadius;

        private double m_Roundness;

        private string m_szXLineTitle = "X";
        private string m_szYLineTitle = "Y";

        const int MARGIN_LEFT = 10;
        /// <summary>
        /// The usable width (m_nWidth - MARGIN_LEFT) is split into 14 parts. The big circle's
        /// diameter takes 10, the innermost ring's radius 3, and each of the 5 ring gaps 2/5 of a
        /// part, so the outermost ring spans the whole usable width. Example with a usable width of
        /// 700: diameter 500, inner ring 150, ring gap 20.
        /// </summary>
        const int TOTAL_LENGTH_PART = 14;
        const int ONE_DIRECTION_GRID_NUM = 5;
        const double DIAMETER_RATIO = 10.0 / TOTAL_LENGTH_PART;
        const double INNER_CIRCLE_RADIUS_RATIO = 3.0 / TOTAL_LENGTH_PART;
        const double DELTA_RADIUS_RATIO = 2.0 / (ONE_DIRECTION_GRID_NUM * TOTAL_LENGTH_PART);



        /// <summary>
        /// Runs from the base constructor, again from this constructor, and from the base
        /// ClearGraph. It resets the zoom to the coarsest entry and the statistics to their
        /// defaults, but not the stored curve or points, and it does not call the base version. The
        /// 12-point label font replaces the one InitComponent created just before this call.
        /// </summary>
        protected override void InitVariable()
        {
            m_nDiameter = (int)((m_nWidth - MARGIN_LEFT) * DIAMETER_RATIO);
            m_nRadius = m_nDiameter / 2;
            m_AvgRadius = 10000;
            m_Roundness = 0;

            m_InitRadius = (m_nWidth - MARGIN_LEFT) * INNER_CIRCLE_RADIUS_RATIO;
            m_DeltaRadius = (m_nWidth - MARGIN_LEFT) * DELTA_RADIUS_RATIO;
            m_MaxDeltaR = 0;

            m_CircleColor = Color.Black;
            // Center of the whole control, not of the area right of MARGIN_LEFT.
            m_nCenterPoint = new Point(m_nWidth / 2, m_nHeight / 2);
            m_LabelFont = new Font("MingLiU", 12, FontStyle.Regular);

            m_nResolution = (int)EResolution.RES_20um;
            m_ScaleFactor = m_DeltaRadius / m_ResolutionTable[m_nResolution];

        }

    }
}
