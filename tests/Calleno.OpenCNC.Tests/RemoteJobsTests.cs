/*
 * Runs xUnit tests against a CNC controller reached over TCP at 127.0.0.1. They check link
 * handling, value round trips through many register, variable and table APIs, and remote file
 * operations. Each test opens its own link with AddLink and removes it in a finally block, so a
 * failed assertion does not leak the link. The file test also tracks a local temp folder and a
 * remote folder named with a fresh GUID. The stub's disk root comes from OCSTUB_CNC_DISK, so
 * cleanup can delete what the remote side wrote.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    public class RemoteJobsTests
    {
        /// <summary>
        /// Opens a new multi-link connection and fails the calling test unless the call returns 0,
        /// so every caller gets a usable handle.
        /// </summary>
        static IntPtr AddLink()
        {
            IntPtr link;
            Assert.Equal(0, RemoteOcApi.MULTITCPAddLink("127.0.0.1", out link, 1000));
            return link;
        }

        [Fact]
        public void DiscoverConnectAndSeveralLinks()
        {
            // The single-connection API is checked first: after Disconnect, both isConnected and
            // IsTCPMode must report false.
            Assert.Equal(OcApiTCP.TInitialErrorCode.OK, OcApiTCP.QueryRemoteCNCatLan(new StringBuilder(64), 64));
            Assert.True(OcApiTCP.Connect("127.0.0.1", 1000));
            string addr = null;
            Assert.True(OcApiTCP.IsTCPMode(ref addr));
            Assert.Equal("127.0.0.1", addr);
            Assert.True(OcApiTCP.isConnected());
            OcApiTCP.Disconnect();
            Assert.False(OcApiTCP.isConnected());
            Assert.False(OcApiTCP.IsTCPMode());

            // Two links to the same host must get distinct handles and keep separate connection
            // state: dropping a leaves b connected.
            IntPtr a = AddLink(), b = AddLink();
            Assert.NotEqual(a, b);
            Assert.True(RemoteCnc.isConntected(a));
            Assert.Equal(0, RemoteOcApi.MultiTCPDisconnect(a));
            Assert.False(RemoteCnc.isConntected(a));
            Assert.True(RemoteCnc.isConntected(b));
            Assert.Equal(0, RemoteOcApi.MultiTCPConnect(a, "127.0.0.1"));
            Assert.True(RemoteCnc.isConntected(a));
            Assert.Equal(0, RemoteOcApi.MULTITCPRemoveLink(a));
            // After removal, MULTITCPisHandleExit returns 0 for the removed handle and nonzero for
            // one that is still live.
            Assert.Equal(0, RemoteOcApi.MULTITCPisHandleExit(a));
            Assert.NotEqual(0, RemoteOcApi.MULTITCPisHandleExit(b));
            Assert.Equal(0, RemoteOcApi.MULTITCPRemoveLink(b));
        }

        [Fact]
        public void RemoteCnc_WritesReadBackOverALink()
        {
            IntPtr link = AddLink();
            try
            {
                RemoteCnc.Param.PutValue(link, 700, 7007);
                Assert.Equal(7007, RemoteCnc.Param.GetValue(link, 700));
                const int E_INVALIDARG = unchecked((int)0x80070057);   // a number past the kernel's table
                // Index 10000 must be rejected by both Param and RegistryVar with the same code,
                // which is checked as one array comparison.
                Assert.Equal(new[] { E_INVALIDARG, E_INVALIDARG }, new[] { RemoteCnc.Param.PutValue(link, 10000, 1), RemoteCnc.RegistryVar.PutValue(link, 10000, 1) });
                RemoteCnc.PLC.RRegister.PutValue(link, 701, -123456);
                Assert.Equal(-123456, RemoteCnc.PLC.RRegister.GetValue(link, 701));
                // Dump starts at 700 with count 2, so the second element is the value written to
                // 701 just above.
                Assert.Equal(new[] { 0, -123456 }, RemoteCnc.PLC.RRegister.Dump(link, 700, 2));

                // a registry string: UTF-8, 4 bytes a word, ended by a zero byte
                byte[] s = Encoding.UTF8.GetBytes("O1234 ñ程\0");
                // The UTF-8 bytes here are 5 for O1234, 1 for the space, 2 for ñ, 3 for 程 and 1
                // for the terminator, which is 12 bytes in three words at 700, 701 and 702.
                // Math.Min leaves a shorter tail zero-padded. BitConverter packs each word in host
                // byte order.
                for (int i = 0; i < s.Length; i += 4)
                {
                    byte[] w = new byte[4];
                    Array.Copy(s, i, w, 0, Math.Min(4, s.Length - i));
                    RemoteCnc.RegistryVar.PutValue(link, 700 + i / 4, BitConverter.ToInt32(w, 0));
                }
                // The read starts at variable 700 and must stop at the zero byte, giving back the
                // text without the terminator.
                Assert.Equal("O1234 ñ程", RemoteOcApi.MultiTCPCncLoadStringExt(link, 0, 700));

                RemoteCnc.GlobalVar.PutValue(link, 700, 2.5);
                Assert.Equal(2.5, RemoteCnc.GlobalVar.GetValue(link, 700));
                Assert.Equal(0, RemoteCnc.PLC.CBit.PutValue(link, 701, 1));
                // Only bit 701 was set, so the two-bit dump from 700 shows it in the second
                // position.
                Assert.Equal(new byte[] { 0, 1 }, RemoteCnc.PLC.CBit.Dump(link, 700, 2));
                Assert.Equal(4096, RemoteCnc.PLC.IBit.Length(link));
                Assert.Equal(3, RemoteCnc.PLC.Timer.Dump(link, 0, 3).Length);
                Assert.Equal(5, RemoteCnc.State.Dump(link, 0, 5).Length);
                Assert.True(RemoteCnc.State.AssignMainProgram(link, "O2468.nc", 0, 1));
                // After a main program is assigned, the current-program query is expected to stay
                // empty.
                Assert.Equal(new[] { "O2468.nc", "" }, new[] { RemoteCnc.State.CurrentMainProgram(link), RemoteCnc.State.CurrentProgram(link) });
                Assert.Equal(0, RemoteCnc.Alarm.PendingCount(link));
                Assert.Null(RemoteCnc.Alarm.GetPending(link)); // none pending
                Assert.Equal(Cnc.EOptionStatus.Disabled, RemoteCnc.OptionProtect.isOptionEnabled(link, 1));
                Assert.Equal(-1, RemoteCnc.UseTime.SetCncUseTime(link, "1234"));
                RemoteTime t = new RemoteTime();
                RemoteCnc.GetRemoteDate(link, ref t);
                // The remote date is compared with the local clock within one minute, which holds
                // only when the controller shares this machine's time.
                Assert.True(Math.Abs((new DateTime(t.nYear, t.nMonth, t.nDay, t.nHour, t.nMinute, t.nSecond) - DateTime.Now).TotalMinutes) < 1);
                Assert.Equal("PARAM_TITLE", RemoteCnc.RemoteLookup(link, "PARAM_TITLE"));
                Assert.True(RemoteCnc.RemoteProgExecute(link, "/NCFiles/O1234"));
                RemoteCnc.ToolTable.Lathe.PutLatheTool(link, new Cnc.TLatheTool { ToolAngle = 15 }, 13, 1, Cnc.ToolCompenstation.LatheLengthGeometry);
                Assert.Equal(15, RemoteCnc.ToolTable.Lathe.GetLatheTool(link, 13).ToolAngle);
                RemoteCnc.ToolTable.Mill.PutMillTool(link, new Cnc.TMillTool { RadiusGeometry = 4 }, 11, Cnc.ToolCompenstation.MillRadiusGeometry);
                RemoteCnc.ToolTable.Mill.PutMillTool(link, new Cnc.TMillTool { RadiusGeometry = -2.5 }, 12, Cnc.ToolCompenstation.MillRadiusGeometry);
                Assert.Equal(new[] { 4, -2.5 }, new[] { RemoteCnc.ToolTable.Mill.GetMillTool(link, 11).RadiusGeometry, RemoteCnc.ToolTable.Mill.GetMillTool(link, 12).RadiusGeometry });
                // Reading up to 256 entries and taking the last one gives the log record of the
                // most recent write, the mill tool 12 update.
                Cnc.TOPLog last = new RemoteCnc.OPLogReader(link).ReadNext(256).Last();
                // Data packs the tool number above the low 8 bits and the compensation kind below.
                // Shift binds tighter than OR, so tool 12 gives 3072 plus the enum value.
                Assert.Equal(new[] { 50, 12 << 8 | (int)Cnc.ToolCompenstation.MillRadiusGeometry }, new int[] { last.ID, last.Data });
                RemoteCnc.WorkpieceFrame.PutWorkpieceFrame(link, 0, new TWorkpieceFrame { Exchange = 3 });
                RemoteCnc.WorkpieceFrame.PutWorkpieceFrame(link, 5, new TWorkpieceFrame { Exchange = 9 });
                Assert.Equal(new[] { 3, 9 }, new[] { RemoteCnc.WorkpieceFrame.GetWorkpieceFrame(link, 0).Exchange, RemoteCnc.WorkpieceFrame.GetWorkpieceFrame(link, 5).Exchange });
                RemoteCnc.SystemVar.PutValue(link, 1, 300, 1.25);
                RemoteCnc.SystemVar.PutValue(link, 1, 301, -6.0);
                Assert.Equal(new object[] { 1.25, -6.0 }, RemoteCnc.SystemVar.Dump(link, 1, 300, 2));
                // Axes 2 and 3 get opposite values for the same parameter 30, so reading axis 3
                // back shows the values are kept per axis.
                int v = 0, st = 0;
                RemoteCnc.PutSerialParamValue(link, SerialServoEnum.AxisType.Spindle, 2, 30, 77, ref st);
                RemoteCnc.PutSerialParamValue(link, SerialServoEnum.AxisType.Spindle, 3, 30, -77, ref st);
                RemoteCnc.GetSerialParamValue(link, SerialServoEnum.AxisType.Spindle, 3, 30, ref v, ref st);
                Assert.Equal(-77, v);
            }
            finally { RemoteOcApi.MULTITCPRemoveLink(link); }
        }

        [Fact]
        public void Files_SendCopyMoveDownloadDirAndHugeExport()
        {
            // GUID suffixes keep the local and remote folders unique, so parallel or repeated runs
            // do not collide.
            string local = Path.Combine(Path.GetTempPath(), "RemoteJobsTests-" + Guid.NewGuid().ToString("N"));
            string remote = "/RemoteJobsTests-" + Guid.NewGuid().ToString("N");
            string disk = Environment.GetEnvironmentVariable("OCSTUB_CNC_DISK");
            disk = string.IsNullOrEmpty(disk) ? "/tmp/ocstub-cnc-disk" : disk;
            Directory.CreateDirectory(local);
            IntPtr link = AddLink();
            try
            {
                byte[] data = new byte[200000];
                // A fixed seed makes the 200000 test bytes the same on every run.
                new Random(7).NextBytes(data);
                File.WriteAllBytes(Path.Combine(local, "a.nc"), data);

                // Sending to a path under send also creates that folder, which the next checks
                // confirm.
                Assert.Equal(OcApiTCP.TErrorCode.Ok, Transfer(new OcApiTCP.FileSend(link), Path.Combine(local, "a.nc"), remote + "/send/a.nc", data.Length));
                Assert.True(OcApiTCP.TCPFileExists(remote + "/send/a.nc"));
                Assert.True(OcApiTCP.TCPDirExists(remote + "/send"));
                Assert.False(OcApiTCP.TCPDirExists(remote + "/send/a.nc"));
                Assert.True(OcApiTCP.TCPFileCopy(remote + "/send/a.nc", remote + "/b.nc"));
                Assert.True(OcApiTCP.TCPFileMove(remote + "/b.nc", remote + "/sub/c.nc"));
                Assert.False(OcApiTCP.TCPFileExists(remote + "/b.nc"));
                Assert.True(OcApiTCP.TCPFileNew(remote + "/new.nc"));
                // Creating a file that already exists must fail.
                Assert.False(OcApiTCP.TCPFileNew(remote + "/new.nc"));
                Assert.True(OcApiTCP.TCPFileDelete(link, remote + "/new.nc"));
                // A second delete of the same file must report false because it is already gone.
                Assert.False(OcApiTCP.TCPFileDelete(remote + "/new.nc"));
                Assert.Equal(OcApiTCP.TModifyError.Success, OcApiTCP.MultiTCPInstall(link, OcApiTCP.TModifyMethods.NCFILE));

                Assert.Equal(OcApiTCP.TErrorCode.Ok, Transfer(new OcApiTCP.FileDownload(), Path.Combine(local, "c.nc"), remote + "/sub/c.nc", data.Length));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(local, "c.nc")));
                // A missing remote file ends with FileTransferFail; total -1 skips the progress
                // checks because no full-size update is expected.
                Assert.Equal(OcApiTCP.TErrorCode.FileTransferFail, Transfer(new OcApiTCP.FileDownload(link), Path.Combine(local, "x.nc"), remote + "/none.nc", -1));

                // The whole remote folder is mirrored under tree, keeping the send and sub
                // subfolders.
                Assert.True(new DirDownload().Start(local + "/tree", remote));
                Assert.Equal(data, File.ReadAllBytes(local + "/tree/send/a.nc"));
                Assert.Equal(data, File.ReadAllBytes(local + "/tree/sub/c.nc"));

                long size = 0, done = 0;
                // The handler keeps only the last reported values, so the asserts below check the
                // final progress call.
                HugeFile.ProgressFn p = (total, bytes) => { size = total; done = bytes; };
                HugeFile.ProgressEvent += p;
                try { Assert.Equal(0, HugeFile.Export(Path.Combine(local, "a.nc"), Path.Combine(local, "huge.nc"))); }
                finally { HugeFile.ProgressEvent -= p; }
                Assert.Equal(data.Length, size);
                Assert.Equal(data.Length, done);
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(local, "huge.nc")));
            }
            finally
            {
                RemoteOcApi.MULTITCPRemoveLink(link);
                Directory.Delete(local, true);
                // Removes the files the transfers left under the stub's disk root.
                if (Directory.Exists(disk + remote)) Directory.Delete(disk + remote, true);
            }
        }

        // starts a transfer and waits for its stopped event; the last progress must be (total, total)
        static OcApiTCP.TErrorCode Transfer(FileTransfer t, string localName, string remoteName, int total)
        {
            // Both handlers are attached before Start, so no update or stop event can be missed.
            var stopped = new ManualResetEvent(false);
            OcApiTCP.TErrorCode err = OcApiTCP.TErrorCode.InterfaceError;
            // Starting at -1 makes the check fail if no progress update ever arrives.
            int cur = -1, all = -1;
            t.EventUpdate += (c, n) => { cur = c; all = n; };
            t.EventStopped += e => { err = e; stopped.Set(); };
            Assert.True(t.Start(localName, remoteName));
            // Waits at most 10 seconds; a transfer that never stops fails here rather than hanging
            // the test.
            Assert.True(stopped.WaitOne(10000));
            if (total >= 0)
            {
                Assert.Equal(total, all);
                Assert.Equal(total, cur);
            }
            return err;
        }
    }
}
