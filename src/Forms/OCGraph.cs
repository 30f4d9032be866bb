/*
 * Plots XY curves as polylines inside a framed area of a bitmap that a child PictureBox shows.
 * Curves collect in m_CurveTable. Draw frames the area, then draws a default grid when there are
 * no curves. Otherwise it runs DataMapping, which widens the combined bounding box to whole
 * numbers and fills m_MappedDataTable with pixel points, then draws labelled grid lines and the
 * curves. Every drawing call adds to what the single Graphics on m_Bitmap already holds, so
 * ClearGraph or Clear must come before a fresh Draw.
 */
using System;

using System.Collections.Generic;


using System.Windows.Forms;

using System.Drawing;

namespace Calleno.OpenCNC.Forms
{
    public class OCGraph :Control
    {//OCGraph
       #region Constructor

        /// <summary>
        /// Sizes below 180 pixels are raised to 180. InitComponent comes last because it sets the
        /// plot corners from the final size and then calls the virtual InitVariable, so a subclass
        /// override runs before the subclass constructor body.
        /// </summary>
        public OCGraph(int nWidth, int nHeight)
        {
            m_nWidth = Math.Max(nWidth, WIDTH_MIN);
            m_nHeight = Math.Max(nHeight, HEIGHT_MIN);
            m_Bitmap = new Bitmap(m_nWidth, m_nHeight);

            m_Picture = new PictureBox();
            m_Picture.Location = new Point(0, 0);
            m_Picture.Size = new Size(m_nWidth, m_nHeight);
            m_Picture.BackColor = Color.White;

            m_GridLineColor = Color.Black;
            m_Graph = Graphics.FromImage(m_Bitmap);

            m_Brush = new SolidBrush(m_GridLineColor);
            this.Controls.Add(m_Picture);

            m_szXLabel = "X";
            m_szYLabel = "Y";

            InitComponent();

        }


        #endregion

        #region Public Functions
        /// <summary>
        /// Draws over the current bitmap without clearing it, then hands the bitmap to the picture
        /// box. DataMapping must run before DrawGridLine, because it sets the grid range and pixel
        /// scales that the grid uses.
        /// </summary>
        public virtual void Draw()
        {
            DrawEdge();
            if (m_CurveTable.Count == 0)
            {
                DrawDefaultGridLine();
                m_Picture.Image = m_Bitmap;
                m_Picture.BringToFront();
                return;
            }

            DataMapping();  //Mapping
            DrawGridLine();

            int i = 0;
            int j = 0;
            int k = 0;

            for (int index = 0; index < m_CurveTable.Count; index++)
            {
                if (m_CurveTable[index].isTitleVisible)
                {
                    i++;
                    // Visible titles pair up per column: odd ones on the upper row, even ones
                    // below. Example: the first three visible titles sit at x = m_StartPos.X + 80
                    // with y 8, at the same x with y 24, and at x = m_StartPos.X + 160 with y 8.
                    switch (i % 2)
                    {
                        case 0: k = 3; break;
                        case 1: k = 1; j++; break;
                    }

                    m_Graph.DrawString("-" + m_CurveTable[index].Title, m_TitleFont, new SolidBrush(m_CurveTable[index].Color),
                                                m_StartPos.X + 2 * j * OFFSET, (OFFSET * k) / 5);
                }

                // A curve with a single point is not drawn, because DrawLines needs at least two.
                if (m_MappedDataTable[index].Length > 1)
                {
                    Pen pen = new Pen(m_CurveTable[index].Color, m_CurveTable[index].Width);
                    m_Graph.DrawLines(pen, m_MappedDataTable[index]);
                    pen.Dispose();
                }
            }

            m_Picture.Image = m_Bitmap;
            m_Picture.BringToFront();

        }


        /// <summary>
        /// Curves with no points are skipped, and the same curve can be added more than once.
        /// Nothing is drawn until Draw is called.
        /// </summary>
        public virtual void AddCurve(OCCurve Curve)
        {
            if (Curve.DataPoints.Count == 0)
            {
                return;
            }

            m_CurveTable.Add(Curve);
        }

        /// <summary>
        /// List.Remove drops only the first matching entry, so a curve added twice leaves one copy.
        /// </summary>
        public virtual void RemoveCurve(OCCurve Curve)
        {
            if (m_CurveTable.Contains(Curve))
            {
                m_CurveTable.Remove(Curve);
            }
        }

        /// <summary>
        /// Uses the pixel scale and grid minimum from the last DataMapping, so the line only lines
        /// up after Draw has mapped curves. With XLog10 set the value is log-transformed first, and
        /// the parameter is reused to hold the pixel column.
        /// </summary>
        public virtual void DrawGridLine(int nXcoor)
        {
            nXcoor = m_StartPos.X + Convert.ToInt32((GetX(nXcoor) - m_GridRange.Xmin) * m_XResolution);
            Pen pen = new Pen(m_GridLineColor, .1f);
            m_Graph.DrawLine(pen, nXcoor, m_StartPos.Y, nXcoor, m_EndPos.Y);
        }


        /// <summary>
        /// Clears the picture and the mapped points but keeps the curves. Because InitVariable is
        /// virtual, a subclass's reset also runs here.
        /// </summary>
        public void ClearGraph()
        {
            InitVariable();
            m_MappedDataTable.Clear();
            Graphics g = Graphics.FromImage(m_Bitmap);
            g.Clear(m_Picture.BackColor);
            m_Picture.Image = m_Bitmap;
            m_Picture.BringToFront();
            g.Dispose();

        }
        /// <summary>
        /// Unlike ClearGraph, also forgets all curves.
        /// </summary>
        public virtual void Clear()
        {
            ClearGraph();
            m_CurveTable.Clear();
        }

        #endregion

        #region Peroperties
        public bool XLog10
        {
            get
            {
                return m_bLog10;
            }
            set
            {
                m_bLog10 = value;
            }
        }

        public string XLabel
        {
            get
            {
                return m_szXLabel;
            }
            set
            {
                m_szXLabel = value;
            }
        }

        public string YLabel
        {
            get
            {
                return m_szYLabel;
            }
            set
            {
                m_szYLabel = value;
            }
        }
        public Color GraphBackColor
        {
            get
            {
                return m_Picture.BackColor;
            }
            set
            {
                m_Picture.BackColor = value;
            }
        }

        public Color GridLineColor
        {

            get
            {
                return m_GridLineColor;
            }
            // The text brush follows the grid line color, so the labels and the lines stay the
            // same color.
            set
            {
                m_GridLineColor = value;
                m_Brush.Color = m_GridLineColor;
            }
        }

        #endregion

        #region Protected Attribute

        /// <summary>
        /// Shows m_Bitmap; Draw and the clear methods reassign its Image and bring it to the front.
        /// </summary>
        protected PictureBox m_Picture;

        protected Bitmap m_Bitmap;
        /// <summary>
        /// Created once over m_Bitmap in the constructor and used by every drawing method.
        /// </summary>
        protected Graphics m_Graph;
        protected Color m_GridLineColor;
        protected SolidBrush m_Brush;
        protected Font m_LabelFont;

        protected int m_nWidth;
        protected int m_nHeight;

        #endregion

        #region Private Attribute
        private struct Range
        {
            public double Xmax;
            public double Xmin;
            public double Ymax;
            public double Ymin;
        }

        /// <summary>
        /// Bounding box of all curve points in data units, set by DataMapping.
        /// </summary>
        private Range m_DataRange;
        /// <summary>
        /// m_DataRange widened to whole numbers, with X taken after GetX. Mapping and grid labels
        /// are measured from its minimum.
        /// </summary>
        private Range m_GridRange;

        private List<OCCurve> m_CurveTable = new List<OCCurve>();
        /// <summary>
        /// One pixel array per curve, index for index with m_CurveTable.
        /// </summary>
        private List<Point[]> m_MappedDataTable = new List<Point[]>();

        /// <summary>
        /// Bottom-left and top-right corners of the plot area in pixels. m_StartPos has the larger
        /// Y because screen Y grows downward.
        /// </summary>
        private Point m_StartPos;
        private Point m_EndPos;

        private Font m_DataFont;
        private Font m_TitleFont;

        private bool m_bLog10;

        private string m_szXLabel;
        private string m_szYLabel;

        /// <summary>
        /// Pixels per data unit on each axis; each keeps its old value when its range is zero.
        /// </summary>
        private double m_XResolution = 1f;
        private double m_YResolution = 1f;

        private const int NUM_XGRIDLINE = 4;
        private const int NUM_YGRIDLINE = 4;
        private const int OFFSET = 40;

        private const int WIDTH_MIN = 180;
        private const int HEIGHT_MIN = 180;

        #endregion

        #region Private Functions
        /// <summary>
        /// Loads the pixel corners into m_DataRange. DataMapping overwrites it before anything is
        /// plotted.
        /// </summary>
        virtual protected void InitVariable()
        {
            m_DataRange.Xmax = m_EndPos.X;
            m_DataRange.Xmin = m_StartPos.X;
            m_DataRange.Ymax = m_StartPos.Y;
            m_DataRange.Ymin = m_EndPos.Y;
        }

        /// <summary>
        /// Leaves a margin of OFFSET pixels on every side of the plot area.
        /// </summary>
        private void InitComponent()
        {
            m_StartPos = new Point(OFFSET, m_nHeight - OFFSET);
            m_EndPos = new Point(m_nWidth - OFFSET, OFFSET);

            m_DataRange = new Range();
            m_GridRange = new Range();

            m_DataFont = new Font("MingLiU", 8, FontStyle.Regular);
            m_LabelFont = new Font("MingLiU", 10, FontStyle.Regular);
            m_TitleFont = new Font("MingLiU", 10, FontStyle.Bold);

            InitVariable();
        }

        /// <summary>
        /// Reads index 0, so at least one curve must exist; Draw checks this before it calls
        /// DataMapping.
        /// </summary>
        private Range GetDataRange()
        {
            Range Range = GetDataRange(m_CurveTable[0].DataPoints);

            for (int i = 1; i < m_CurveTable.Count; i++)
            {
                Range Temp = GetDataRange(m_CurveTable[i].DataPoints);
                Range.Xmax = Math.Max(Range.Xmax, Temp.Xmax);
                Range.Xmin = Math.Min(Range.Xmin, Temp.Xmin);
                Range.Ymax = Math.Max(Range.Ymax, Temp.Ymax);
                Range.Ymin = Math.Min(Range.Ymin, Temp.Ymin);
            }
            return Range;
        }



        /// <summary>
        /// Reads points[0], so the list must not be empty; AddCurve keeps empty lists out of
        /// m_CurveTable.
        /// </summary>
        private Range GetDataRange(List<Point> points)
        {
            Range Range = new Range();
            double xMax = points[0].X, xMin = points[0].X, yMax = points[0].Y, yMin = points[0].Y;

            for (int i = 1; i < points.Count; i++)
            {
                xMax = Math.Max(points[i].X, xMax);
                xMin = Math.Min(points[i].X, xMin);
                yMax = Math.Max(points[i].Y, yMax);
                yMin = Math.Min(points[i].Y, yMin);
            }

            Range.Xmax = xMax;
            Range.Xmin = xMin;
            Range.Ymax = yMax;
            Range.Ymin = yMin;

            return Range;
        }

        /// <summary>
        /// With XLog10 set, Math.Log10 returns -Infinity for 0 and NaN for negative values, and
        /// these flow into the mapping unchanged.
        /// </summary>
        private double GetX(double nOrgX)
        {
            if (m_bLog10)
            {
                return Math.Log10(nOrgX);
            }

            else
            {
                return nOrgX;
            }
        }

        private double XDataRange
        {
            get
            {
                return m_GridRange.Xmax - m_GridRange.Xmin;
            }
        }
        private double YDataRange
        {
            get
            {
                return m_GridRange.Ymax - m_GridRange.Ymin;
            }
        }

        /// <summary>
        /// Scales the whole-number grid range to 95 percent of the plot area. Example: X data from
        /// 3.2 to 17.8 gives a grid from 3 to 18. With a 320-pixel plot width the scale is 320 *
        /// 0.95 / 15 ≈ 20.27, so X = 10 maps to 40 + (int)(7 * 20.27) = 181. Y values are
        /// subtracted from m_StartPos.Y so larger values go up, and the int casts truncate toward
        /// zero.
        /// </summary>
        private void DataMapping()
        {
            m_DataRange = GetDataRange();
            m_GridRange.Xmax = Math.Ceiling((double)GetX(m_DataRange.Xmax));
            m_GridRange.Xmin = Math.Floor((double)GetX(m_DataRange.Xmin));
            m_GridRange.Ymax = Math.Ceiling((double)m_DataRange.Ymax);
            m_GridRange.Ymin = Math.Floor((double)m_DataRange.Ymin);
            int nXlength = m_EndPos.X - m_StartPos.X;
            int nYlength = m_StartPos.Y - m_EndPos.Y;
            double Percent = .95;
            if (XDataRange > 0)
            {
                m_XResolution = (nXlength * Percent) / XDataRange;
            }
            if (YDataRange > 0)
            {
                m_YResolution = (nYlength * Percent) / YDataRange;
            }

            m_MappedDataTable.Clear();
            for (int i = 0; i < m_CurveTable.Count; i++)
            {
                Point[] Arr = new Point[m_CurveTable[i].DataPoints.Count];
                for (int j = 0; j < m_CurveTable[i].DataPoints.Count; j++)
                {
                    Arr[j].X = m_StartPos.X + (int)((GetX(m_CurveTable[i].DataPoints[j].X) - m_GridRange.Xmin) * m_XResolution);
                    Arr[j].Y = m_StartPos.Y - (int)((m_CurveTable[i].DataPoints[j].Y - m_GridRange.Ymin) * m_YResolution);
                }
                m_MappedDataTable.Add(Arr);
            }

        }

        /// <summary>
        /// Takes a value already divided by 10^(nCount - 1), where nCount is its digit count, and
        /// scales it back. One digit: values above 5 become nScaleFactor, others are rounded. Two
        /// digits: 4.7 gives 50. Three or four: one decimal, so 3.47 gives 350. More digits: rounds
        /// to nCount - 3 decimals. Convert.ToInt32 rounds halves to even, so 2.5 gives 20.
        /// </summary>
        private int GetRoundValue(int nCount, int nScaleFactor, double Temp)
        {
            int nResult = 0;
            switch (nCount)
            {
                case 1:
                    double Mod = (Temp) % nScaleFactor;
                    if (Mod > 5)
                    {
                        nResult = nScaleFactor;
                    }
                    else
                    {
                        nResult = Convert.ToInt32(Mod);
                    }
                    break;
                case 2:
                    nResult = Convert.ToInt32(Convert.ToInt32(Temp) * Math.Pow(nScaleFactor, (nCount - 1)));
                    break;
                case 3:
                case 4:
                    nResult = Convert.ToInt32(Math.Round(Temp, 1) * Math.Pow(nScaleFactor, (nCount - 1)));
                    break;
                default:
                    nResult = Convert.ToInt32(Math.Round(Temp, nCount - 3) * Math.Pow(nScaleFactor, (nCount - 1)));
                    break;

            }
            return nResult;
        }
        /// <summary>
        /// Picks a step near a quarter of each whole-number range and a rounded start near the grid
        /// minimum. It then draws up to four dashed lines per axis with value labels, dropping any
        /// beyond the plot area. Finally it writes the axis labels, the data maxima and the grid
        /// minima at the origin.
        /// </summary>
        private void DrawGridLine()
        {
            
            int nCount = 0;
            double nXsegment = 0, nYsegment = 0;
            double sXvalue = 0, sYvalue = 0;
            int nXdataLength = 0, nYdataLength = 0;
            double Rounded4 = 0;

            int Total_X = 0, Total_Y = 0;
            int StartXValue = 0, StartYValue = 0;



            sXvalue = m_GridRange.Xmin;
            sYvalue = m_GridRange.Ymin;
            nXdataLength = (int)XDataRange / NUM_XGRIDLINE;
            nYdataLength = (int)YDataRange / NUM_YGRIDLINE;
            // Example: an X range of 136 gives 34, which has two digits, so 3.4 goes to
            // GetRoundValue and the step becomes 30. A range below 4 gives 0 digits, and the step
            // falls back to 1.
            nXsegment = nXdataLength;
            while (nXdataLength != 0)
            {
                nXdataLength = nXdataLength / 10;
                nCount++;
            }


            if (nCount > 0)
            {
                Rounded4 = nXsegment / Math.Pow(10.0f, nCount - 1);
                nXsegment = GetRoundValue(nCount, 10, Rounded4);
                nCount = 0;
            }
            else
            {
                nXsegment = 1;
            }

            nYsegment = nYdataLength;
            while (nYdataLength != 0)
            {
                nYdataLength = nYdataLength / 10;
                nCount++;
            }

            if (nCount > 0)
            {
                Rounded4 = nYsegment / Math.Pow(10, nCount - 1);
                nYsegment = GetRoundValue(nCount, 10, Rounded4);
                nCount = 0;
            }
            else
            {
                nYsegment = 1;
            }


            // The start is the grid minimum rounded by the same digit rule; a minimum whose
            // integer part is 0 keeps its value.
            StartXValue = (int)sXvalue;

            while (StartXValue != 0)
            {
                StartXValue /= 10;
                nCount++;
            }

            if (nCount > 0)
            {
                Rounded4 = m_GridRange.Xmin / Math.Pow(10, nCount - 1);
                sXvalue = GetRoundValue(nCount, 10, Rounded4);
                nCount = 0;
            }

            StartYValue = (int)sYvalue;

            while (StartYValue != 0)
            {
                StartYValue /= 10;
                nCount++;
            }

            if (nCount > 0)
            {
                Rounded4 = m_GridRange.Ymin / Math.Pow(10, nCount - 1);
                sYvalue = GetRoundValue(nCount, 10, Rounded4);
                nCount = 0;
            }

            Total_X = Convert.ToInt32(nXsegment * m_XResolution);
            Total_Y = Convert.ToInt32(nYsegment * m_YResolution);

            // The first line sits one step past the rounded start; if rounding put it below the
            // grid minimum, it moves one more step. Example: a minimum of -37 rounds to -40, so
            // with a step of 2 the first line would be -38, below -37, and it becomes -36.
            double i = sXvalue + nXsegment;
            double j = sYvalue + nYsegment;

            StartXValue = (int)i - (int)(m_GridRange.Xmin);
            if (StartXValue < 0)
            {
                i = i + nXsegment;
            }
            StartYValue = (int)j - (int)(m_GridRange.Ymin);
            if (StartYValue < 0)
            {
                j = j + nYsegment;
            }

            int nXValue = m_StartPos.X + Convert.ToInt32(((i) - m_GridRange.Xmin) * m_XResolution);
            int nYValue = m_StartPos.Y - Convert.ToInt32(((j) - m_GridRange.Ymin) * m_YResolution);


            Pen pen = new Pen(m_GridLineColor, .5f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // Each line is Total_X pixels right of the previous one and its label grows by one
            // step; lines beyond m_EndPos.X are skipped, but the position still advances.
            for (int k = 0; k < NUM_XGRIDLINE; k++)
            {
                if (k > 0)
                {
                    nXValue += Total_X;
                    i += nXsegment;
                }
                if (nXValue <= this.m_EndPos.X)
                {
                    m_Graph.DrawLine(pen, nXValue, m_StartPos.Y, nXValue, m_EndPos.Y);
                    m_Graph.DrawString(i.ToString(), m_DataFont, m_Brush, nXValue - 10, m_StartPos.Y + 5);
                }
            }
            // Y lines move up the screen, so their pixel values decrease, and lines above
            // m_EndPos.Y are skipped.
            for (int k = 0; k < NUM_YGRIDLINE; k++)
            {
                if (k > 0)
                {
                    nYValue -= Total_Y;
                    j += nYsegment;
                }

                if (nYValue >= this.m_EndPos.Y)
                {
                    m_Graph.DrawLine(pen, m_StartPos.X, nYValue, m_EndPos.X, nYValue);
                    // The label is shifted left by three pixels per character plus fifteen.
                    m_Graph.DrawString(j.ToString(), m_DataFont, m_Brush, m_StartPos.X - 3 * (j.ToString().Length + 5), nYValue);
                }
            }

            m_Graph.DrawString(XLabel, m_LabelFont, m_Brush, m_nWidth / 2, m_nHeight - m_DataFont.Size * 2);
            m_Graph.DrawString(YLabel, m_LabelFont, m_Brush, 1, 1);

            // X_max shows the log value when XLog10 is set.
            string szXmax = "X_max:" + GetX(m_DataRange.Xmax).ToString("0.0000");
            string szYmax = "Y_max:" + m_DataRange.Ymax.ToString();
            m_Graph.DrawString(szXmax, m_DataFont, m_Brush, 2, m_nHeight - m_DataFont.Size * 2);
            m_Graph.DrawString(szYmax, m_DataFont, m_Brush, 2 + m_DataFont.Size * szXmax.Length + 5, m_nHeight - m_DataFont.Size * 2);

            m_Graph.DrawString(m_GridRange.Xmin.ToString(), m_DataFont, m_Brush, m_StartPos.X, m_StartPos.Y + 5);
            m_Graph.DrawString(m_GridRange.Ymin.ToString(), m_DataFont, m_Brush, m_StartPos.X - 3 * (m_GridRange.Ymin.ToString().Length + 5), m_StartPos.Y - 5);
            pen.Dispose();
        }

        /// <summary>
        /// Used when there are no curves: four evenly spaced dashed lines per axis, starting at the
        /// left and bottom edges. The right and top edges come from DrawEdge.
        /// </summary>
        private void DrawDefaultGridLine()
        {
            int dwftTop = 30;
            int nStep_X = 0, nStep_Y = 0;
            int nGridNum = 4;
            int xOffset = m_StartPos.X;
            int yOffset = m_StartPos.Y;
            nStep_X = (m_EndPos.X - m_StartPos.X) / nGridNum;
            nStep_Y = (m_StartPos.Y - m_EndPos.Y) / nGridNum;
            Pen pen = new Pen(m_GridLineColor, .5f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            for (int i = 0; i < nGridNum; i++)
            {
                if (i > 0)
                {
                    xOffset += nStep_X;
                    yOffset -= nStep_Y;
                }

                m_Graph.DrawLine(pen, xOffset, m_StartPos.Y, xOffset, m_EndPos.Y);
                m_Graph.DrawLine(pen, m_StartPos.X, yOffset, m_EndPos.X, yOffset);
            }

            m_Graph.DrawString(XLabel, m_LabelFont, m_Brush, m_nWidth / 2, m_nHeight - dwftTop);
            m_Graph.DrawString(YLabel, m_LabelFont, m_Brush, 20, m_nHeight / 2);
            pen.Dispose();
        }

        /// <summary>
        /// Frames the plot area with a 2-pixel border on all four sides.
        /// </summary>
        private void DrawEdge()
        {
           
            Pen pen = new Pen(m_GridLineColor, 2);
            m_Graph.DrawLine(pen, m_StartPos.X, m_StartPos.Y, m_EndPos.X, m_StartPos.Y);
            m_Graph.DrawLine(pen, m_StartPos.X, m_StartPos.Y, m_StartPos.X, m_EndPos.Y);
            m_Graph.DrawLine(pen, m_StartPos.X, m_EndPos.Y, m_EndPos.X, m_EndPos.Y);
            m_Graph.DrawLine(pen, m_EndPos.X, m_EndPos.Y, m_EndPos.X, m_StartPos.Y);
            pen.Dispose();
        }
        #endregion

    }
}//OCGraph
