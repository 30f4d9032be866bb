/*
 * Tests that the Windows Forms wrappers drive their native windows correctly. Each test hosts one
 * control on a shown Form, then checks the native side through coredll calls or through the trace
 * that coredll prints to stderr. Native notifications are posted as WM_OCNOTIFY messages to the
 * control's handle. They are only delivered while this thread pumps its queue, so the tests wait
 * on event flags with PumpUntil. Drawing controls are checked by sampling pixels of the bitmap
 * held by their first child PictureBox.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Calleno.OpenCNC.Forms;
using Calleno.OpenCNC.Vector;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    /// <summary>
    /// Controls hosted on a shown Form (under Xvfb); the test plays the native window's part
    /// through the coredll stand-in.
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// Win32 entry points used to act on, or inspect, the native window behind each control.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern int PostMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, StringBuilder lParam);
        [DllImport("coredll.dll")]
        static extern int GetWindowLongW(IntPtr hWnd, int index);
        [DllImport("coredll.dll")]
        static extern int GetClientRect(IntPtr hWnd, int[] rect);

        /// <summary>
        /// libc descriptor calls, used only by TraceOf to send file descriptor 2 into a temporary
        /// file for the length of one action.
        /// </summary>
        [DllImport("libc")]
        static extern int dup(int fd);
        [DllImport("libc")]
        static extern int dup2(int fd, int fd2);
        [DllImport("libc")]
        static extern int open(string path, int flags, int mode);
        [DllImport("libc")]
        static extern int close(int fd);

        /// <summary>
        /// Runs the action with OCSTUB_TRACE set and returns what the coredll stand-in printed.
        /// </summary>
        static string TraceOf(Action action)
        {
            // GetTempFileName creates the empty file, so the open below needs no create or
            // truncate flag.
            string path = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("OCSTUB_TRACE", "1");
            // The current stderr is duplicated first so it can be put back afterwards.
            int saved = dup(2), fd = open(path, 1, 0); // O_WRONLY
            // From here on, anything native code writes to descriptor 2 lands in the temp file.
            dup2(fd, 2);
            // Descriptor 2 now refers to the file, so this second descriptor is no longer needed.
            close(fd);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally so that a throwing action does not leave stderr pointing at
                // the file.
                dup2(saved, 2);
                close(saved);
                // Setting the variable to null removes it, so later actions run without tracing.
                Environment.SetEnvironmentVariable("OCSTUB_TRACE", null);
            }
            // Read only after stderr is restored and the copied descriptor closed, so nothing else
            // is written to the file after this point.
            string trace = File.ReadAllText(path);
            File.Delete(path);
            return trace;
        }

        /// <summary>
        /// Adding the control to a Form and showing it is what makes it create its native window.
        /// Before this, Handle reads zero.
        /// </summary>
        static Form Host(System.Windows.Forms.Control c)
        {
            Form f = new Form();
            f.Controls.Add(c);
            f.Show();
            // Runs the messages queued during creation, so the window has its initial state before
            // the test inspects it.
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Simulates the native window raising a notification. The id travels in wParam and the
        /// payload in lParam.
        /// </summary>
        static void Notify(Calleno.OpenCNC.Forms.Control c, uint id, IntPtr param)
        {
            // The cast is unchecked because ids at or above 2^31 (for example 4294964996) must
            // wrap to a negative int (-2300) rather than throw.
            PostMessageW(c.Handle, Calleno.OpenCNC.Forms.Control.WM_OCNOTIFY, new IntPtr(unchecked((int)id)), param);
        }

        /// <summary>
        /// Pumps the message queue until the condition holds or 5 seconds pass. It returns the
        /// final check, so a timeout fails the caller's Assert.True rather than throwing here.
        /// </summary>
        static bool PumpUntil(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // The short sleep keeps the loop from spinning while posted messages wait to be
            // dispatched.
            while (!done() && sw.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Reads a window's caption with WM_GETTEXT into a 256-character buffer, so longer captions
        /// come back cut short.
        /// </summary>
        static string NativeText(IntPtr hWnd)
        {
            StringBuilder sb = new StringBuilder(256);
            // wParam gives the buffer size in characters, terminator included.
            SendMessageW(hWnd, 0x000D, new IntPtr(sb.Capacity), sb); // WM_GETTEXT
            return sb.ToString();
        }

        /// <summary>
        /// Allows one pixel of rounding either way around the expected point. x and y must be at
        /// least 1 inside the bitmap, or GetPixel throws.
        /// </summary>
        static bool HasColorNear(Bitmap bmp, int x, int y, Color c)
        {
            // ARGB values are compared because GetPixel returns an unnamed Color, which would not
            // equal a named one such as Color.Black under ==.
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    if (bmp.GetPixel(x + dx, y + dy).ToArgb() == c.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void OCLabel_CreatesItsNativeWindowWithTheCaption()
        {
            // Text set before hosting must be kept and applied when the window is created.
            OCLabel label = new OCLabel();
            label.Text = "Spindle";
            // No native window exists until the control is hosted.
            Assert.Equal(IntPtr.Zero, label.Handle);
            using (Form f = Host(label))
            {
                Assert.NotEqual(IntPtr.Zero, label.Handle);
                Assert.Equal("Spindle", NativeText(label.Handle));
                // A caption far longer than NativeText's buffer checks that the property itself
                // round-trips, which is why it is read from Text rather than from the window.
                string caption = new string('W', 3000);
                label.Text = caption;
                Assert.Equal(caption, label.Text);
            }
            // Disposing the Form at the end of the using destroys the native window and resets the
            // handle to zero.
            Assert.Equal(IntPtr.Zero, label.Handle);
        }

        [Fact]
        public void OCText_TextGoesToTheWindowAndNotificationsRaiseEvents()
        {
            OCText text = new OCText();
            using (Form f = Host(text))
            {
                text.Text = "G01 X10.";
                Assert.Equal("G01 X10.", NativeText(text.Handle));
                bool selChanged = false;
                Point moved = Point.Empty;
                text.OnSelChanged += (s, e) => selChanged = true;
                text.MouseMove += (s, e) => moved = e.Location;
                // Both notifications are posted before any pumping, so the wait below covers both
                // events.
                Notify(text, 4294964996u, IntPtr.Zero);            // OCTXNM_SELCHANGED
                Notify(text, 4294964995u, new IntPtr(1230450));   // OCTXNM_MOUSEMOVE
                // The MouseMove lParam is expected to arrive as the point (123, 45), and
                // Point.Empty serves as the "not yet raised" marker.
                Assert.True(PumpUntil(() => selChanged && moved != Point.Empty));
                Assert.Equal(new Point(123, 45), moved);
            }
        }

        [Fact]
        public void Control_ResizedAfterShow_ResizesItsNativeWindow()
        {
            OCLabel label = new OCLabel();
            using (Form f = Host(label))
            {
                // Size is changed after creation, so the new size has to be pushed to the existing
                // native window.
                label.Size = new Size(120, 30);
                int[] rect = new int[4];
                // GetClientRect fills left, top, right, bottom. With a client origin of (0,0),
                // right and bottom equal the width and height.
                GetClientRect(label.Handle, rect);
                Assert.Equal(new[] { 0, 0, 120, 30 }, rect);
            }
        }

        [Fact]
        public void Control_BorderStyleSetAfterCreation_ChangesTheStyleWords()
        {
            OCText text = new OCText();   // created Fixed3D
            using (Form f = Host(text))
            {
                text.BorderStyle = BorderStyle.FixedSingle;
                Assert.Equal(0x00800000, GetWindowLongW(text.Handle, -16) & 0x00800000);   // GWL_STYLE: WS_BORDER
                Assert.Equal(0, GetWindowLongW(text.Handle, -20) & 0x200);                 // GWL_EXSTYLE: no WS_EX_CLIENTEDGE
            }
        }

        [Fact]
        public void OCText_LineTextReadsEachLine()
        {
            OCText text = new OCText();
            using (Form f = Host(text))
            {
                // CRLF separates the lines that LineText indexes from zero.
                text.Text = "G01 X10.\r\nG00 Z5.";
                Assert.Equal("G01 X10.", text.LineText[0]);
                Assert.Equal("G00 Z5.", text.LineText[1]);
            }
        }

        [Fact]
        public void OCFenuBar_RaisesDoActionAndKeyDownFromItsWindow()
        {
            OCFenuBar bar = new OCFenuBar();
            using (Form f = Host(bar))
            {
                string action = null;
                Keys key = Keys.None;
                bar.DoAction += (s, e) => action = e.Action;
                bar.KeyDown += (s, e) => key = e.KeyCode;
                // The action string goes to the window as a pointer to unmanaged UTF-16 memory, as
                // a native sender would pass it.
                IntPtr pAction = Marshal.StringToHGlobalUni("LinkTo:Main");
                Notify(bar, 1, pAction);                    // OCFBNM_DOACTION
                Notify(bar, 2, new IntPtr((int)Keys.F3));   // OCFBNM_KEYDOWN
                Assert.True(PumpUntil(() => action != null && key != Keys.None));
                // Freed only after the pump, because the DoAction handler reads the string from
                // this memory while the message is dispatched.
                Marshal.FreeHGlobal(pAction);
                Assert.Equal("LinkTo:Main", action);
                Assert.Equal(Keys.F3, key);
            }
        }

        [Fact]
        public void OCGraph_DrawsTheCurveAtItsMappedPoints()
        {
            // The constructor size and the Size property are both 300×200, which gives the layout
            // in the comments below.
            OCGraph graph = new OCGraph(300, 200);
            graph.Size = new Size(300, 200);
            using (Form f = Host(graph))
            {
                graph.Draw();
                // Each Draw renders into the Image of the PictureBox at Controls[0], so the bitmap
                // is fetched again after every Draw.
                Bitmap grid = (Bitmap)((PictureBox)graph.Controls[0]).Image;
                // With no curve the default grid shows: lines at x = 40 + 55i and y = 160 - 30i.
                Assert.True(HasColorNear(grid, 95, 115, Color.Black));
                // (120,115) lies on neither a vertical grid line (95, 150) nor a horizontal one
                // (100, 130), so no black is expected. The point checked above, (95,115), sits on
                // the x = 95 line.
                Assert.False(HasColorNear(grid, 120, 115, Color.Black));
                OCCurve curve = new OCCurve();
                // X spans 0..20 and Y spans 0..10, so those ranges set the scale factors below.
                curve.DataPoints.AddRange(new[] { new Point(0, 0), new Point(10, 10), new Point(20, 5) });
                curve.Color = Color.Red;
                curve.Width = 2;
                graph.AddCurve(curve);
                graph.Draw();
                Bitmap bmp = (Bitmap)((PictureBox)graph.Controls[0]).Image;
                // Plot area 40..260 x 40..160; X: 220*0.95/20 px per unit, Y: 120*0.95/10.
                Assert.True(HasColorNear(bmp, 40, 160, Color.Red));
                // (10,10) maps to x = 40 + 10 × 10.45 ≈ 144 and y = 160 − 10 × 11.4 = 46. The
                // point checked just above, (0,0), falls on the plot's corner at (40,160).
                Assert.True(HasColorNear(bmp, 144, 46, Color.Red));
                // (20,5) maps to x = 40 + 20 × 10.45 = 249 and y = 160 − 5 × 11.4 = 103.
                Assert.True(HasColorNear(bmp, 249, 103, Color.Red));
                // The segment from (144,46) to (249,103) is near y = 76 at x = 200, so (200,150)
                // is well away from the curve.
                Assert.False(HasColorNear(bmp, 200, 150, Color.Red));
            }
        }

        [Fact]
        public void OCBallBar_PlotsDeviationsAroundTheAverageRadius()
        {
            OCBallBar ballBar = new OCBallBar(290, 290);
            ballBar.Size = new Size(290, 290);
            using (Form f = Host(ballBar))
            {
                OCCurve curve = new OCCurve();
                // The radii are 1000, 1002, 1000 and 998, so the deviations from the average are
                // 0, +2, 0 and −2.
                curve.DataPoints.AddRange(new[] { new Point(1000, 0), new Point(0, 1002), new Point(-1000, 0), new Point(0, -998) });
                curve.Color = Color.Blue;
                curve.Width = 3;
                ballBar.AddCurve(curve);
                ballBar.Draw();
                // The four radii average to exactly 1000. The test expects a roundness of 2 from
                // those deviations and one unit per ring.
                Assert.Equal(1000, ballBar.AverageRadius, 6);
                Assert.Equal(2, ballBar.RoundNess, 6);
                Assert.Equal(1, ballBar.Resolution);
                Bitmap bmp = (Bitmap)((PictureBox)ballBar.Controls[0]).Image;
                // Centre (145,145), nominal radius 100, 8 px per unit of deviation; X is mirrored.
                Assert.True(HasColorNear(bmp, 45, 145, Color.Blue));
                // (0,1002) has a deviation of +2, giving a radius of 100 + 2 × 8 = 116 and y = 145
                // + 116 = 261. The point checked just before, (1000,0), has no deviation and is
                // mirrored to x = 145 − 100 = 45.
                Assert.True(HasColorNear(bmp, 145, 261, Color.Blue));
                // (−1000,0), mirrored, lands at x = 145 + 100 = 245.
                Assert.True(HasColorNear(bmp, 245, 145, Color.Blue));
                // (0,−998) has a deviation of −2, giving a radius of 84 and y = 145 − 84 = 61.
                Assert.True(HasColorNear(bmp, 145, 61, Color.Blue));

                // A deviation of 12 takes 5 units per ring (1.6 px per unit), inside the outer ring.
                curve.DataPoints.Clear();
                // The deviations are now +12, 0, −12 and 0, again averaging 1000.
                curve.DataPoints.AddRange(new[] { new Point(1012, 0), new Point(0, 1000), new Point(-988, 0), new Point(0, -1000) });
                ballBar.Clear();
                ballBar.AddCurve(curve);
                ballBar.Draw();
                // With 5 units per ring, each unit of deviation takes 8 / 5 = 1.6 px.
                Assert.Equal(5, ballBar.Resolution);
                bmp = (Bitmap)((PictureBox)ballBar.Controls[0]).Image;
                // (1012,0): radius 100 + 12 × 1.6 = 119.2, mirrored to x ≈ 145 − 119 = 26.
                Assert.True(HasColorNear(bmp, 26, 145, Color.Blue));
                // (0,1000) has no deviation, so it sits on the nominal circle at y = 245.
                Assert.True(HasColorNear(bmp, 145, 245, Color.Blue));
                // (−988,0): radius 100 − 19.2 = 80.8, giving x ≈ 145 + 81 = 226.
                Assert.True(HasColorNear(bmp, 226, 145, Color.Blue));
                Assert.True(HasColorNear(bmp, 145, 45, Color.Blue));
            }
        }
    
        [Fact]
        public void OCSimuView_SendsItsModesAndRaisesCompleteAndMouseMove()
        {
            OCSimuView view = new OCSimuView();
            // All three settings are made before hosting, so they have to be sent when the window
            // is created, inside the traced call.
            view.OpMode = OCSimuView.EOpMode.DirectDraw;
            view.Quadrant = OCSimuView.EQuadrant.Three_LeftDown;
            view.GroupID = 2;
            // Declared outside the lambda so that the Form created under tracing can still be
            // disposed by the using.
            Form f = null;
            string trace = TraceOf(() => f = Host(view));
            using (f)
            {
                // DirectDraw goes as the Monitor op mode (1) with the DirectDraw draw mode (1).
                Assert.Contains("WC_OCPATHSIMU hwnd=0x" + view.Handle.ToString("x") + " msg=0x46d wParam=0x1 ", trace);
                Assert.Contains("msg=0x49f wParam=0x1 ", trace);
                Assert.Contains("msg=0x46b wParam=0x3 ", trace);
                // The remaining traced messages carry wParam 1 and 3, and the group id goes as
                // wParam 2.
                Assert.Contains("msg=0x4a2 wParam=0x2 ", trace);  // OCPSM_PUTGROUPID, channel 2
                bool complete = false;
                Point moved = Point.Empty;
                view.OnComplete += (s, e) => complete = true;
                view.MouseMove += (s, e) => moved = e.Location;
                Notify(view, 1, IntPtr.Zero);                   // OCPSEV_COMPLETE
                Notify(view, 7, new IntPtr(1230450));          // OCPSEV_MOUSEMOVE
                // The Complete notification has no payload. MouseMove uses the same lParam as in
                // the OCText test and expects the same point.
                Assert.True(PumpUntil(() => complete && moved != Point.Empty));
                Assert.Equal(new Point(123, 45), moved);
            }
        }

        [Fact]
        public void OC3DSimu_SendsShapesAsFloatArraysOnceCreated()
        {
            OC3DSimu simu = new OC3DSimu();
            // Traced before hosting, when the control has no window yet.
            string trace = TraceOf(() => simu.AddTube(new Vector3(0, 0, 0), new Vector3(10, 0, 0), Color.Red, 2f));
            // No ADDTUBE message appears, so shape calls made before the window exists are not
            // sent to it.
            Assert.DoesNotContain("msg=0x728", trace);
            using (Form f = Host(simu))
            {
                // After hosting, all three calls must reach the window, and the trace must name
                // its class.
                trace = TraceOf(() =>
                {
                    simu.AddTube(new Vector3(0, 0, 0), new Vector3(10, 0, 0), Color.Red, 2f);
                    simu.AddCuboid(new Vector3(0, 0, 0), new Vector3(5, 5, 5), 1f, 2f, Color.Blue);
                    simu.SetXYZLength(100, 200, 300);
                });
                Assert.Contains("WC_OC3DSimu", trace);
                Assert.Contains("msg=0x728 wParam=0x8 ", trace);   // OC3DM_ADDTUBE, 8 floats
                Assert.Contains("msg=0x72d wParam=0x9 ", trace);   // OC3DM_ADDCUBOID, 9 floats
                Assert.Contains("msg=0x727 wParam=0x3 ", trace);   // OC3DM_SETXYZLENGTH
            }
        }
    
        [Fact]
        public void OCBrowser_KeepsComponentPropertiesAndRaisesPageLoad()
        {
            OCBrowser browser = new OCBrowser();
            using (Form f = Host(browser))
            {
                // ComponentProperty is an indexer keyed by "component.property" strings, and the
                // value set here must be readable back unchanged.
                browser.ComponentProperty["Start.Caption"] = "Cycle start";
                Assert.Equal("Cycle start", browser.ComponentProperty["Start.Caption"]);
                // The second argument, true, shows up as wParam 1 in the LoadPage message.
                string trace = TraceOf(() => browser.LoadPage(@"D:\Pages\Main.xml", true));
                Assert.Contains("WC_OCBROWSER hwnd=0x" + browser.Handle.ToString("x") + " msg=0x52c wParam=0x1 ", trace); // OCBRM_LOADPAGE, shown
                bool? firstLoad = null;
                browser.OnPageLoad += (s, e) => firstLoad = e.bFirstLoad;
                // lParam 1 is expected to surface as bFirstLoad = true in the event arguments.
                Notify(browser, 0xFFFFF7C9, new IntPtr(1));   // OCBRNM_PAGELOAD
                Assert.True(PumpUntil(() => firstLoad != null));
                Assert.True(firstLoad.Value);
            }
        }

        [Fact]
        public void OCCycleEdit_KeepsItsHeaderAndRaisesDoAction()
        {
            OCCycleEdit edit = new OCCycleEdit();
            using (Form f = Host(edit))
            {
                edit.Header = "Drilling cycle";
                Assert.Equal("Drilling cycle", edit.Header);
                string action = null;
                edit.DoAction += (s, e) => action = e.Action;
                IntPtr pAction = Marshal.StringToHGlobalUni("Accept");
                // unchecked turns the negative id into the same 32-bit pattern as a uint, which
                // Notify then casts back to int.
                Notify(edit, unchecked((uint)-2110), pAction);  // OCBRNM_DOACTION
                Assert.True(PumpUntil(() => action != null));
                Marshal.FreeHGlobal(pAction);
                Assert.Equal("Accept", action);
            }
        }
    }
}
