/*
 * Checks that writing 4321 to Cnc.Param[120] reads back the same value and that Cnc.OnParamChanged
 * fires within five seconds.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    public class CncTests
    {
        [Fact]
        public void Param_WriteReadsBackAndRaisesOnParamChanged()
        {
            int raised = 0;
            EventHandler h = (s, e) => raised++;
            Cnc.OnParamChanged += h;
            try
            {
                Cnc.Param[120] = 4321;
                Assert.Equal(4321, Cnc.Param[120]);
                // Windows Forms messages are pumped every 10 ms until the handler has run or 5
                // seconds pass; finally unhooks it from the static event.
                DateTime until = DateTime.Now.AddSeconds(5);
                while (raised == 0 && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.True(raised > 0);
            }
            finally { Cnc.OnParamChanged -= h; }
        }
    }
}
