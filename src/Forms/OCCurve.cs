using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calleno.OpenCNC.Forms
{
    /// <summary>
    /// One curve of an OCGraph or OCBallBar: its points, pen colour and width, and legend title.
    /// </summary>
    public class OCCurve
    {
        public List<Point> DataPoints = new List<Point>();
        public Color Color = Color.Black;
        public float Width = 1;
        public string Title = "";
        public bool isTitleVisible;

        public OCCurve()
        {
        }
    }
}
