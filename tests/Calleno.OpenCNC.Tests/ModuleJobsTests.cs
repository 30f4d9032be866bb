/*
 * Tests the non-UI module wrappers (laser, grinder, servo, rotary and PLC axes, notch filter,
 * friction, XML database, acquisition, remote I/O, SIP, threads, cycle parsing and message
 * filtering) against the native kernel library. Most tests write values to two different keys or
 * axes and read both back, which shows each write is stored under its own key. Others check what a
 * wrapper makes of all-zero answers: empty schemas, zero counts, default enum results and
 * untouched ref arguments. Several APIs are static or singleton instances (LaserAPI, Rot.API,
 * SerialPLCAxis.API, FrictionAdjust.API, XMLDB), so their state lasts for the whole test run. The
 * last test creates a bare window and checks which posted messages survive MessageProc's clearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Calleno.KrnlAPI;
using Calleno.OpenCNC.CallenoRemoteInterfaceStruct;
using Calleno.OpenCNC.SerialServoEnum;
using Calleno.OpenCNC.SerialServoStruct;
using Calleno.OpenCNC.Threading;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    // The kernel stand-in keeps what these modules write and answers the rest with
    // hr 0 and zero-filled buffers, so each test reads back what it wrote or checks what the module
    // decodes from such a device.
    public class ModuleJobsTests
    {
        [Fact]
        public void Laser_ReadsBackWhatWasSet()
        {
            // A zero capacity makes both schema readers return empty lists.
            Assert.Equal(0, LaserAPI.ParamGetCapacity());
            Assert.Empty(new LaserAPI().GetSchema(10));
            Assert.Empty(new LaserAPI().GetGaxisSchema(1, 10));
            // Different indices get different values, so a read that ignored the index would fail
            // the comparison below.
            Assert.True(LaserAPI.ParamPutValue(3, 5) && LaserAPI.ParamPutValue(7, -12));
            Assert.Equal(new long[] { 5, -12 }, new[] { LaserAPI.ParamGetValue(3), LaserAPI.ParamGetValue(7) });
            Assert.True(LaserAPI.GAxisParamPutValue(1, 3, 5) && LaserAPI.GAxisParamPutValue(2, 3, -12));
            Assert.Equal(new long[] { 5, -12 }, new[] { LaserAPI.GAxisParamGetValue(1, 3), LaserAPI.GAxisParamGetValue(2, 3) });
            Assert.True(LaserAPI.GalvoParamPutValue(1, 2, 3) && LaserAPI.GalvoParamPutValue(0, 2, -4));
            int g1 = 0, g2 = 0;
            Assert.True(LaserAPI.GalvoParamGetValue(1, 2, ref g1) && LaserAPI.GalvoParamGetValue(0, 2, ref g2));
            Assert.Equal(new[] { 3, -4 }, new[] { g1, g2 });
            // The loop runs k = 3 first, then k = 2, so the second pass shows each setter replaces
            // the earlier value. For k = 2 it expects 109, −13.5 and 22.
            foreach (int k in new[] { 3, 2 })
            {
                LaserAPI.SetCreateTableMode((LaserAPI.CorrectionTableType)k);
                LaserAPI.SetFocalLength(k * 54.5);
                LaserAPI.SetDesiredCentralLength(-k * 6.75);
                LaserAPI.SetGridCount(k * 11);
                Assert.Equal((LaserAPI.CorrectionTableType)k, LaserAPI.GetTableMode());
                Assert.Equal(new[] { k * 54.5, -k * 6.75, k * 11 }, new[] { LaserAPI.GetFocalLength(), LaserAPI.GetDesiredCentralLength(), LaserAPI.GetGridCount() });
            }
            // The array and its length are passed separately, and the call reports success.
            Assert.True(LaserAPI.LASER_PutPrintData(new byte[] { 1, 2, 3 }, 3));
            // Two centre points are set: x values (0.125, 1) and y values (2.5, 3).
            LaserAPI.SetActualCentralLength(2, new[] { 0.125, 1 }, new[] { 2.5, 3 });
            // n starts at 7 and cx, cy start as null, so the getter must supply both the count and
            // the arrays.
            int n = 7;
            double[] cx = null, cy = null, z = { 5 };
            Assert.True(LaserAPI.GetActualCentralLength(ref n, ref cx, ref cy));
            // cx followed by cy must hold exactly the two x values and then the two y values.
            Assert.Equal(new[] { 0.125, 1, 2.5, 3 }, cx.Concat(cy));
            LaserAPI.SetBarrelFactor(0.25, -0.5, 1.5, 2);
            double xn = 0, yn = 0, xp = 0, yp = 0;
            Assert.True(LaserAPI.GetBarrelFactor(ref xn, ref yn, ref xp, ref yp));
            Assert.Equal(new[] { 0.25, -0.5, 1.5, 2 }, new[] { xn, yn, xp, yp });
            LaserAPI.SetRotationInfo(1.5, 12.3, -4);
            double a = 9, x = 9, y = 9;
            Assert.True(LaserAPI.GetRotationInfo(ref a, ref x, ref y));
            Assert.Equal(new[] { 1.5, 12.3, -4 }, new[] { a, x, y });
            LaserAPI.SetGeomAdjustParam(0, 1.002, 0.998);
            LaserAPI.SetGeomAdjustParam(1, 0.5, -2);
            double f0 = 0, f1 = 0, f2 = 0, f3 = 0;
            Assert.True(LaserAPI.GetGeomAdjustParam(0, ref f0, ref f1) && LaserAPI.GetGeomAdjustParam(1, ref f2, ref f3));
            Assert.Equal(new[] { 1.002, 0.998, 0.5, -2 }, new[] { f0, f1, f2, f3 });
            LaserAPI.SetDCTUserStrokeLimit(0, -2.5, 2.5);
            LaserAPI.SetDCTUserStrokeLimit(1, -1, 3.25);
            Assert.True(LaserAPI.GetDCTUserStrokeLimit(0, ref f0, ref f1) && LaserAPI.GetDCTUserStrokeLimit(1, ref f2, ref f3));
            Assert.Equal(new[] { -2.5, 2.5, -1, 3.25 }, new[] { f0, f1, f2, f3 });
            // Z layers and scale/offset layers share one count (the library reads both with GetZAxisCount).
            LaserAPI.SetZAxisInfo(2, -1, 1, new[] { 0.5, 1.5 });
            LaserAPI.SetScaleAndOffset(2, new[] { 1.0, 2 }, new[] { 1.5, 0.5 }, new[] { -0.5, 0.25 }, new[] { 0.5, -1 });
            double zmin = 0, zmax = 0;
            // The same n is passed again, and it must come back as 2. z starts as { 5 } and must
            // be replaced by the two stored layers.
            Assert.True(LaserAPI.GetZAxisInfo(ref n, ref zmin, ref zmax, ref z));
            // n is widened to double here, so the expected list is 2, −1, 1, 0.5, 1.5.
            Assert.Equal(new[] { 2, -1, 1, 0.5, 1.5 }, new[] { n, zmin, zmax }.Concat(z));
            double[] sx = null, sy = null, ox = null, oy = null;
            Assert.True(LaserAPI.GetScaleAndOffset(ref n, ref sx, ref sy, ref ox, ref oy));
            Assert.Equal(new[] { 1.0, 2, 1.5, 0.5, -0.5, 0.25, 0.5, -1 }, sx.Concat(sy).Concat(ox).Concat(oy));
            LaserAPI.PutDCTParam(3, new byte[] { 7, 0, 9 });
            byte[] dct = null;
            Assert.True(LaserAPI.GetDCTParam(ref n, ref dct));
            Assert.Equal(new byte[] { 7, 0, 9 }, dct);
            // A zero answer gives a three-element result of zeros.
            Assert.Equal(new double[3], LaserAPI.DoInverseTransform(1, 2, 3));
            int over = 4, settle = 6;
            // On failure the ref arguments keep their incoming values (4 and 6).
            Assert.False(LaserAPI.StepResponseAnalyze(1, 2, ref over, ref settle));
            Assert.Equal(new[] { 4, 6 }, new[] { over, settle });
            Assert.False(LaserAPI.GetServoOnState());
            Assert.Equal(0, LaserAPI.isBufferFull());
        }

        [Fact]
        public void Grinder_ResultReplacesCallerValues()
        {
            // Tuning starts successfully even though the results below are all zero.
            Assert.True(GrinderAPI.DoTune(1, 1, GrinderAPI.EEncoderType.AxisSecondEncoder, 2, 3000));
            int ready = -1, speed = -1;
            double m = -1, t = -1, al = -1, be = -1, ga = -1;
            // Every output starts at −1, so the all-zero result shows each one was overwritten.
            Assert.True(GrinderAPI.GetTunningResult(ref ready, ref speed, ref m, ref t, ref al, ref be, ref ga));
            Assert.Equal(new double[7], new[] { ready, speed, m, t, al, be, ga });
        }

        [Fact]
        public void SerialServo_AxisParamsReadBack()
        {
            // Zero data reads as "not ready" and as a capacity of 0.
            Assert.False(SerialServo.isAxesParamReady);
            Assert.Equal(0, SerialServo.AxisParamGetCapacity(0));
            // Index 3 is written on axes 0 and 1 with different values so the two axes can be told
            // apart on read-back.
            Assert.Equal(EParamStatus.SUCCESS, SerialServo.AxisParamPutValue(0, 3, 9));
            SerialServo.AxisParamPutValue(1, 3, -12);
            int v = 5, w = 5, hex = 1;
            Assert.Equal(EParamStatus.SUCCESS, SerialServo.AxisParamGetValue(0, 3, ref v));
            SerialServo.AxisParamGetValue(1, 3, ref w);
            Assert.Equal(new[] { 9, -12 }, new[] { v, w });
            // The channel-type list has a fixed length of 16.
            Assert.Equal(16, SerialServo.AxisParamGetTypeOfChArray().Length);
            List<TSerialParamSpec> specs = new List<TSerialParamSpec>();
            // The dump fails and still resets the hex flag from 1 to 0.
            Assert.Equal(EParamStatus.FAIL, SerialServo.AxisParamDump(0, 2, ref specs, ref hex));
            Assert.Equal(0, hex);
        }

        [Fact]
        public void Rot_ParamsReadBack()
        {
            // Rot.API is a shared instance, so parameter values set here persist for later users.
            Rot r = Rot.API;
            Assert.Equal(0, r.NumOfRotAxis);
            Assert.Empty(r.Param.GetSchema());
            // The Param indexer writes through to the kernel and reads back per index.
            r.Param[3] = 5;
            r.Param[7] = -12;
            Assert.Equal(new[] { 5, -12 }, new[] { r.Param[3], r.Param[7] });
            // Serial parameters are keyed by axis and index. Index 4 on two axes must hold
            // different values.
            r.SerialParamPutValue(0, 4, 6);
            r.SerialParamPutValue(1, 4, -13);
            int v = 0, w = 0;
            r.SerialParamGetValue(0, 4, ref v);
            r.SerialParamGetValue(1, 4, ref w);
            Assert.Equal(new[] { 6, -13 }, new[] { v, w });
            Assert.Equal(0, r.GetMonitorData(0).CurPos);
            // Rot's channel-type list has 3 entries, where SerialServo's has 16 and
            // SerialPLCAxis's has 32.
            Assert.Equal(3, r.GetTypeOfChArray().Length);
            int mode = 9, type = 9, res = 9;
            // Success overwrites both outputs with zero, where they started at 9.
            Assert.True(r.TuningGetDefault(0, ref mode, ref type));
            // The test expects BUSY from a zero answer, with the result value also set to zero.
            Assert.Equal(ETuningStatus.BUSY, r.TuningGetStatus(0, ref res));
            Assert.Equal(new[] { 0, 0, 0 }, new[] { mode, type, res });
            Assert.Equal(EParamResetStatus.FAIL, r.SerialParamGetResetStatus(0));
        }

        [Fact]
        public void SerialPLCAxis_ParamsReadBack()
        {
            // A shared instance like Rot.API, but its Param indexer is keyed by axis and index.
            SerialPLCAxis s = SerialPLCAxis.API;
            Assert.Equal(0, s.NumOfAxis);
            Assert.Empty(s.Param.GetSchema(1));
            s.Param[0, 3] = 5;
            s.Param[1, 7] = -12;
            Assert.Equal(new[] { 5, -12 }, new[] { s.Param[0, 3], s.Param[1, 7] });
            s.SerialParamPutValue(0, 4, 6);
            s.SerialParamPutValue(1, 4, -13);
            int v = 0, w = 0;
            s.SerialParamGetValue(0, 4, ref v);
            s.SerialParamGetValue(1, 4, ref w);
            Assert.Equal(new[] { 6, -13 }, new[] { v, w });
            Assert.Equal(32, s.GetTypeOfChArray().Length);
            double min = 9, max = 9;
            // Zero limits are reported as NOT_ENOUGH, and both outputs are set to zero.
            Assert.Equal(ELimitCheck.NOT_ENOUGH, s.TuningLimitCheck(0, ref min, ref max));
            Assert.Equal(new[] { 0.0, 0 }, new[] { min, max });
            // The start check fails, yet TuningStart itself reports success.
            Assert.False(s.TuningStartCheck(0));
            Assert.True(s.TuningStart(0));
        }

        [Fact]
        public void NotchFilter_NoSupportedAxisAndEmptyIdentification()
        {
            // SaveData takes axis, slot, enable, frequency, Q value and depth, and GetData returns
            // the same fields for an axis and slot.
            NotchFilter nf = new NotchFilter(AxisType.NormalAxis);
            nf.SaveData(1, 0, true, 500, 10, 3);
            nf.SaveData(2, 1, false, 800, 20, -6);
            // Axis 2 slot 1 was saved with enable false, so its expected value leaves bEnable at
            // its default.
            Assert.Equal(new TNotchFilterData { bEnable = true, nFrequency = 500, nQValue = 10, nDepth = 3 }, nf.GetData(1, 0));
            Assert.Equal(new TNotchFilterData { nFrequency = 800, nQValue = 20, nDepth = -6 }, nf.GetData(2, 1));
            // A slot that was never saved reads back as the default struct.
            Assert.Equal(default(TNotchFilterData), nf.GetData(1, 1));
            // Identification starts, but with zero data it neither finishes nor succeeds, and all
            // its results are zero.
            Assert.True(nf.StartIdentify(1));
            Assert.False(nf.IsIdentifyFinished(1));
            Assert.False(nf.IsIdentifySuccess(1));
            Assert.Equal(0, nf.GetResonanceFrequency(1) + nf.GetFftDataLength(1));
            Assert.Equal(new int[4], nf.GetGainData(1, 0, 4));
            // Pumps messages for 1.3 seconds so that work arriving through the message loop runs
            // before the supported-axis list is read.
            DateTime until = DateTime.Now.AddSeconds(1.3);
            while (DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
            // No axis is reported as supported.
            Assert.Empty(nf.SupportAxisIdList);
        }

        [Fact]
        public void FrictionAdjust_EmptyDataDecoded()
        {
            // A shared instance, so the control parameters written here remain set afterwards.
            FrictionAdjust f = FrictionAdjust.API;
            // q starts as p with only the position loop gain changed, so the two axes differ in
            // one field.
            TMotorParam p = new TMotorParam { nPositionLoopGain = 30, nTorqueFilterTime = 4 }, q = p;
            q.nPositionLoopGain = -12;
            Assert.True(f.SetCtrlParam(1, p));
            Assert.True(f.SetCtrlParam(2, q));
            TMotorParam r1 = new TMotorParam(), r2 = new TMotorParam();
            Assert.True(f.GetCtrlParam(1, ref r1) && f.GetCtrlParam(2, ref r2));
            Assert.Equal(new[] { p, q }, new[] { r1, r2 });
            Assert.True(f.SetArcCuttingInfo(1, 2, 10, 1000));
            int n = 9, s = 9, e = 9;
            double[] d;
            // Display data comes back with a count of 0 and an empty array. The raw index call
            // below likewise resets both ends from 9 to 0.
            Assert.True(f.GetDisplayData(100, 0, ref n, out d));
            Assert.Equal(0, n + d.Length);
            Assert.True(f.GetRawDataIndex(ref s, ref e));
            Assert.Equal(0, s + e);
        }

        [Fact]
        public void XMLDB_KeysAndEmptyAnswers()
        {
            // The location set here becomes key 0, and each added location returns a new key.
            XMLDB.DatabaseLocation = "\\DiskC\\Cycle";
            int k1 = XMLDB.AddDataBaseLocation("\\DiskC\\Cycle2"), k2 = XMLDB.AddDataBaseLocation("\\DiskD\\Cycle3");
            // A 257-character path is rejected with −1.
            Assert.Equal(-1, XMLDB.AddDataBaseLocation(new string('a', 257)));
            Assert.NotEqual(k1, k2);
            Assert.Equal(new[] { "\\DiskC\\Cycle", "\\DiskC\\Cycle2", "\\DiskD\\Cycle3" },
                new[] { XMLDB.GetDataBaseLocation(0), XMLDB.GetDataBaseLocation(k1), XMLDB.GetDataBaseLocation(k2) });
            // With no data from the kernel, both cycle calls return empty strings.
            Assert.Equal("", XMLDB.getCycleData("Drill"));
            Assert.Equal("", XMLDB.putCycleData("<Cycle Name=\"Drill\" />"));
            XMLDB.XLDevice[3] = "<XL />";
            // PutXLDevice stores a device under a number and a location key. The plain indexer
            // reads from a separate slot.
            XMLDB.XLDevice.PutXLDevice(7, k1, "<XL No=\"7\" />");
            Assert.Equal("<XL />", XMLDB.XLDevice[3]);
            Assert.Equal("<XL No=\"7\" />", XMLDB.XLDevice.GetXLDevice(7, k1));
            // Device 7 was written only under key k1, so the indexer for 7 finds nothing.
            Assert.Equal("", XMLDB.XLDevice[7]);
        }

        [Fact]
        public void Acquisition_SoftwareTimerAndNoSamples()
        {
            // Timebase reads zero from the kernel, while SampleTime keeps the value assigned to
            // it.
            OCAcquisition dq = new OCAcquisition();
            Assert.Equal(0, dq.Timebase);
            dq.SampleTime = 14999;
            Assert.Equal(14999, dq.SampleTime);
            // Two channel ids, each with its own argument (0 and 5), and a sample count of 100.
            dq.Init(new[] { (int)OCAcquisition.DQID.MachinePosition, (int)OCAcquisition.DQID.RRegister }, new[] { 0, 5 }, 100);
            // After Start the object is not busy, reports 0 percent and has no data to return.
            dq.Start();
            Assert.False(dq.Busy);
            Assert.Equal(0, dq.Percentage);
            Assert.Null(dq.GetData());
            Assert.Null(dq.GetDataDouble());
            dq.Abort();
        }

        [Fact]
        public void RemoteInterface_StationRecordsDecoded()
        {
            // Zero COM ports are reported, and station reads return 16-entry module arrays with
            // empty strings.
            Assert.Equal(0, CallenoRemoteInterfaceAPI.ReadSupportComPortNum());
            TStationInfo set = new TStationInfo(), inst = new TStationInfo();
            Assert.True(CallenoRemoteInterfaceAPI.ReadStationInfo(1, 1, ref set, ref inst));
            Assert.Equal(16, set.moduleInfoArray.Length);
            Assert.Equal("", inst.moduleInfoArray[15].szDeviceType);
            TStationState st = new TStationState();
            Assert.True(CallenoRemoteInterfaceAPI.ReadStationState(1, 1, ref st));
            Assert.Equal(new byte[16], st.moduleStatusArray);
            // Only module index 1 is filled in for station 2. Index 0 is left empty to show slots
            // are not shifted.
            TStationInfo two = new TStationInfo { nModuleCount = 2, moduleInfoArray = new TModuleInfo[16] };
            // set is reused from the first read, so its 16-entry array is already allocated.
            set.nModuleCount = 1;
            set.moduleInfoArray[0].szFirmwareVer = "1.0";
            set.moduleInfoArray[0].szDeviceType = "DIO16";
            two.moduleInfoArray[1].szFirmwareVer = "2.10b";
            two.moduleInfoArray[1].szDeviceType = "AD-8ch";
            two.moduleInfoArray[1].nRValue_WriteSize = -7;
            // Stations 1 and 2 on port 1 are written separately and must read back independently.
            Assert.True(CallenoRemoteInterfaceAPI.WriteStationInfo(1, 1, set));
            Assert.True(CallenoRemoteInterfaceAPI.WriteStationInfo(1, 2, two));
            TStationInfo r1 = new TStationInfo(), r2 = new TStationInfo();
            Assert.True(CallenoRemoteInterfaceAPI.ReadStationInfo(1, 1, ref r1, ref inst));
            Assert.True(CallenoRemoteInterfaceAPI.ReadStationInfo(1, 2, ref r2, ref inst));
            TModuleInfo m1 = r1.moduleInfoArray[0], m2 = r2.moduleInfoArray[1];
            // The last entry is module 0 of station 2, which was never filled in and must stay
            // empty.
            Assert.Equal(new[] { "1.0", "DIO16", "2.10b", "AD-8ch", "" },
                new[] { m1.szFirmwareVer, m1.szDeviceType, m2.szFirmwareVer, m2.szDeviceType, r2.moduleInfoArray[0].szFirmwareVer });
            Assert.Equal(new[] { 1, 2, -7 }, new int[] { r1.nModuleCount, r2.nModuleCount, m2.nRValue_WriteSize });
            // The two ports get different fields, so the comparison checks each port keeps its own
            // configuration.
            TComPortConfig c1 = new TComPortConfig { bEnabled = true, BaudrateType = CallenoRemoteInterfaceEnum.EBaudrateType._9600bps, nScanTime = 20 };
            TComPortConfig c2 = new TComPortConfig { ControlMode = CallenoRemoteInterfaceEnum.EControlMode.Hybrid, nTimeout = 80 };
            Assert.True(CallenoRemoteInterfaceAPI.WriteComPortConfig(1, c1) && CallenoRemoteInterfaceAPI.WriteComPortConfig(2, c2));
            TComPortConfig g1 = new TComPortConfig(), g2 = new TComPortConfig();
            Assert.True(CallenoRemoteInterfaceAPI.ReadComPortConfig(1, ref g1) && CallenoRemoteInterfaceAPI.ReadComPortConfig(2, ref g2));
            Assert.Equal(new[] { c1, c2 }, new[] { g1, g2 });
            // Firmware update reports success, and its progress values read back as zero.
            Assert.True(CallenoRemoteInterfaceAPI.UpdateFirmware(1, 1, new bool[16], "\\DiskC\\fw.bin"));
            int pct = 5, state = 5;
            Assert.True(CallenoRemoteInterfaceAPI.GetUpdateProgress(ref pct, ref state));
            Assert.Equal(0, pct + state);
        }

        /// <summary>
        /// The Windows CE SIP calls, used to set and read the input panel state directly.
        /// </summary>
        [DllImport("coredll.dll")] static extern int SipGetInfo([In, Out] int[] info);
        [DllImport("coredll.dll")] static extern int SipSetInfo(int[] info);

        [Fact]
        public void SIP_SwitchTogglesAndSetIMPosKeepsSize()
        {
            // SIPINFO as 12 ints: cbSize 48, flags, the visible desktop rectangle, the SIP
            // rectangle (0,200)-(240,280), and the image data size and pointer.
            int[] si = { 48, 0, 0, 0, 0, 0, 0, 200, 240, 280, 0, 0 };
            SipSetInfo(si);
            // Shows the panel, then SwitchIM toggles it off, which clears the SIPF_ON bit (1) in
            // si[1].
            CallenoSIP.ShowIM(true);
            CallenoSIP.SwitchIM();
            SipGetInfo(si);
            Assert.Equal(0, si[1] & 1);
            CallenoSIP.SwitchIM();
            // Switched back on, then moved. SetIMPos(10,20) moves the top-left corner and keeps
            // the 240 × 80 size.
            CallenoSIP.SetIMPos(10, 20);
            SipGetInfo(si);
            // The flags read back as on, and the rectangle as (10,20)-(250,100), which is 10 + 240
            // and 20 + 80.
            Assert.Equal(new[] { 1, 10, 20, 250, 100 }, new[] { si[1] & 1, si[6], si[7], si[8], si[9] });
        }

        [Fact]
        public void MMIThread_RunsDelegateAfterCoreBinding()
        {
            int ran = 0, tid = 0;
            // The delegate counts its runs and records its thread id, so the asserts can check it
            // ran once, on another thread.
            MMI_Thread t = new MMI_Thread(() => { ran++; tid = Thread.CurrentThread.ManagedThreadId; });
            t.Priority = MMI_ThreadPriority.BelowNormal;
            t.IsBackground = true;
            Assert.Equal(MMI_ThreadPriority.BelowNormal, t.Priority);
            t.Start();
            // Join waits at most 5 seconds, so a thread that never runs fails the count check
            // rather than hanging the test.
            t.Join(5000);
            Assert.Equal(1, ran);
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, tid);
            // Binding the UI thread to its core is also expected to succeed.
            Assert.True(Core.CoreAPI.SetMMICore());
        }

        [Fact]
        public void Cycle_LineReadFromXml()
        {
            // Names and values are expected in lower case, and the value holding a literal newline
            // is expected unchanged.
            Cycle back = new Cycle("<Cycle Name=\"Drill\"><Field Name=\"Feed\" Value=\"F200\" /><Field Name=\"Depth\" Value=\"\n\" /></Cycle>");
            Assert.Equal("drill", back.szCycleName);
            Assert.Equal(new[] { "feed", "f200", "depth", "\n" }, back.FieldList.SelectMany(f => new[] { f.szFieldName, f.szFieldValue }));
        }

        /// <summary>
        /// Managed layout of the Win32 MSG record filled by PeekMessageW.
        /// </summary>
        struct MSG { public IntPtr hwnd; public uint message; public IntPtr wParam, lParam; public uint time; public int x, y; }
        [DllImport("coredll.dll")]
        static extern IntPtr CreateWindowExW(uint ex, string cls, string name, uint style, int x, int y, int w, int h, IntPtr parent, int menu, int inst, IntPtr param);
        [DllImport("coredll.dll")] static extern int PostMessageW(IntPtr hwnd, uint msg, IntPtr w, IntPtr l);
        [DllImport("coredll.dll")] static extern bool PeekMessageW(out MSG msg, IntPtr hwnd, uint min, uint max, uint remove);

        [Fact]
        public void MessageProc_ClearsKeyDownUpOnly()
        {
            // A bare window whose queue receives the posted messages. No procedure is needed,
            // because they are only peeked.
            IntPtr h = CreateWindowExW(0, "ModuleJobsTests", "", 0, 0, 0, 0, 0, IntPtr.Zero, 0, 0, IntPtr.Zero);
            // The messages are WM_KEYDOWN, WM_MOUSEMOVE, WM_KEYUP, a user message and WM_KEYDOWN
            // again. Each post must succeed.
            foreach (uint m in new uint[] { 0x100, 0x200, 0x101, 0x405, 0x100 })
                Assert.Equal(1, PostMessageW(h, m, IntPtr.Zero, IntPtr.Zero));
            // Only the key down and key up messages are expected to be taken from the queue.
            MessageProc.ClearKeyDnUpEvent();
            List<uint> left = new List<uint>();
            MSG msg;
            while (PeekMessageW(out msg, h, 0, 0, 1)) left.Add(msg.message);
            // PeekMessageW with remove flag 1 drains the queue in order. What is left must be
            // exactly WM_MOUSEMOVE and then 0x405.
            Assert.Equal(new uint[] { 0x200, 0x405 }, left);
        }
    }
}
