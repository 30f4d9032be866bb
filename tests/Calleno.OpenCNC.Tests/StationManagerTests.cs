/*
 * Starts a Python station manager script on a free loopback port and waits for its readiness line.
 * It then drives the script through the StationManagerService SOAP client, storing a CNC state
 * array and a run of bits for station M1. Both are read back whole and in slices, and the station
 * list and connection status are checked. The finally block kills the process if it is still
 * running and waits for it to exit.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Calleno.OpenCNC.Forms.CallenoWebServicesCE;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    public class StationManagerTests
    {
        [Fact]
        public void StationManager_PutStateAndBits_ReadsBackAndListsStation()
        {
            // Binding to port 0 lets the OS choose an unused port, which is stopped again so the
            // script can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string script = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "StationManager", "station_manager.py");
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + script + "\" " + port);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process server = Process.Start(psi))
            {
                try
                {
                    // Reading the first output line blocks until the server reports it is
                    // listening, so no request is sent too early.
                    Assert.StartsWith("station manager listening", server.StandardOutput.ReadLine());
                    StationManagerService svc = new StationManagerService();
                    svc.Url = "http://127.0.0.1:" + port + "/CncMeeting/stationmanager.soap";

                    svc.putCncState("M1", new CncState { State = new long[] { 3, 1L << 40, -7 } });
                    svc.putABitsData("M1", 4, 3, new[] { 1, 0, 1 });

                    Assert.Equal(new long[] { 3, 1L << 40, -7 }, svc.getCncState("M1").State);
                    Assert.Equal(new long[] { 1L << 40, -7 }, svc.getPartCncState("M1", 1, 2));
                    // The put wrote 1,0,1 at indexes 4 to 6, so reading five bits from index 3
                    // also returns the unwritten indexes 3 and 7 as 0.
                    Assert.Equal(new[] { 0, 1, 0, 1, 0 }, svc.get_ControllerABits("M1", 3, 5));
                    Assert.Equal(new[] { "M1" }, svc.getStationList());
                    Assert.Equal(1, svc.get_ControllerConnectionStatus("M1"));
                    Assert.Equal(0, svc.get_ControllerConnectionStatus("M2"));
                }
                finally
                {
                    if (!server.HasExited)
                        server.Kill();
                    server.WaitForExit();
                }
            }
        }
    }
}
