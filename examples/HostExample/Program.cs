/*
 * Calls OcApiTCP.InitOcFormLibrary after setting the start-up flags, then prints the result it
 * returns along with the NC mode, status and current line from Cnc.State. It reads parameter 3227,
 * writes 120 to it and reads it back, with an OnParamChanged handler attached first. Last, it
 * builds one form holding a label, a text box, a fenu bar and a graph with a three-point curve,
 * and runs that form as the message loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calleno.OpenCNC;
using Calleno.OpenCNC.Forms;

// The host program's part: start-up settings, NC state and a parameter through Cnc, and one form of controls.
static class Program
{
    [STAThread]
    static void Main()
    {
        // The flag is read when OCAPIInitEx brings up the kernel link, so it is set before
        // anything else touches the library.
        CncSetting.StartUp = true;
        OcApiTCP.RetriedTime = 3;
        Console.WriteLine("Kernel link: " + OcApiTCP.InitOcFormLibrary());
        Console.WriteLine("CNC mode: " + Cnc.State.CncMode + ", status: " + Cnc.State.CncStatus + ", line: " + Cnc.State.CurrentLineno);

        // Attached before the write below, so the console shows the event if that write raises it.
        Cnc.OnParamChanged += (s, e) => Console.WriteLine("OnParamChanged raised");
        Console.WriteLine("Param[3227] read: " + Cnc.Param[3227]);
        Cnc.Param[3227] = 120;
        Console.WriteLine("Param[3227] written 120, read back: " + Cnc.Param[3227]);

        Form form = new Form { Text = "OpenCNC host example", ClientSize = new Size(420, 320) };
        OCLabel label = new OCLabel { Text = "Param 3227 = " + Cnc.Param[3227], Bounds = new Rectangle(10, 10, 400, 24) };
        OCText text = new OCText { Bounds = new Rectangle(10, 40, 400, 60) };
        OCFenuBar fenu = new OCFenuBar { Bounds = new Rectangle(10, 110, 400, 30) };
        fenu.DoAction += (s, e) => Console.WriteLine("Fenu action: " + e.Action);
        OCGraph graph = new OCGraph(400, 180) { Bounds = new Rectangle(10, 150, 400, 160) };
        OCCurve curve = new OCCurve { Color = Color.Red, Title = "Param", isTitleVisible = true };
        curve.DataPoints = new List<Point> { new Point(0, 0), new Point(50, 120), new Point(100, 80) };
        graph.AddCurve(curve);
        form.Controls.AddRange(new System.Windows.Forms.Control[] { label, text, fenu, graph });
        // Shown comes after the form and its children have handles. Each control's handle, and any
        // native window made in Control.OnHandleCreated, therefore exists when the text is set and
        // the graph drawn.
        form.Shown += (s, e) =>
        {
            text.Text = "G01 X10. Y20.";
            graph.Draw();
            Console.WriteLine("Form shown; OCText holds: " + text.Text);
        };
        Application.Run(form);
    }
}
