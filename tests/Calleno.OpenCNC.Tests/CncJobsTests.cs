/*
 * xUnit facts that drive the static Cnc facade and its parts (State, Param, the registries, PLC,
 * tools, frames, DNC, I/O map and file lookups). Most facts write a value and read it straight
 * back, or check the fixed answers of calls that were never given data. Because Cnc is static, all
 * facts share one controller state. They touch distinct indexes, and the one overlap,
 * GlobalVar[161], is set to 2.5 in both places. Event checks go through Await, which pumps the
 * Windows Forms message queue so handlers on OnResetHappen and OnCncModeChanged get a chance to
 * run before the assert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calleno.OpenCNC.EventTriggerStruct;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    public class CncJobsTests
    {
        /// <summary>
        /// Polls done every 10 ms for at most 5 seconds. Between polls it calls
        /// Application.DoEvents so queued messages, and any handlers they trigger, are processed on
        /// this thread. The deadline uses DateTime.Now, so a clock change during the wait stretches
        /// or shortens it.
        /// </summary>
        static bool Await(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // Checks one last time after the loop, so a condition that became true during the
            // final sleep still counts as success.
            return done();
        }

        [Fact]
        public void StartUp_InitialisesTheKernelLink()
        {
            Assert.True(Cnc.State.Length > 0);
            Assert.Equal(OcApiTCP.TInitialErrorCode.OK, OcApiTCP.InitOcFormLibrary());
        }

        [Fact]
        public void State_ReadsSlotsProgramsAndVersion()
        {
            Assert.Equal(0, Cnc.State[3]);
            Assert.Equal(16, Cnc.State.Dump(0, 16).Length);
            Assert.Equal(Cnc.ECncStatus.CNCSTATUS_NOT_READY, Cnc.State.CncStatus);
            Assert.Equal(0, Cnc.State.CurrentLineno);
            Assert.True(Cnc.AssignMainProgram(2, "O1234.nc", 0, 1));
            Assert.True(Cnc.AssignMainProgram(3, "O5678.nc", 0, 1));
            // A 257-character name is refused, while the two short names above are accepted. The
            // refused call must leave slot 3 holding O5678.nc, which the next assert checks.
            Assert.False(Cnc.AssignMainProgram(3, new string('O', 257), 0, 1));
            Assert.Equal(new[] { "O1234.nc", "O5678.nc" }, new[] { Cnc.State.MainProgram(2), Cnc.State.MainProgram(3) });
            Assert.Equal("", Cnc.State.CurrentExeProgram(1));
            Assert.Equal("", Cnc.State.SysMainProgram(1));
            Assert.Null(Cnc.Version);
            Assert.Equal("", Cnc.GetCncCurBlock());
        }

        [Fact]
        public void Actions_RunAndResetRaisesOnResetHappen()
        {
            // The handlers are kept in variables so the finally block can remove the very same
            // delegate instances. Otherwise they would stay attached to the static events and keep
            // counting in later facts.
            int raised = 0, modes = 0;
            EventHandler h = (s, e) => raised++, m = (s, e) => modes++;
            Cnc.OnResetHappen += h;
            Cnc.OnCncModeChanged += m;
            try
            {
                Cnc.ResetCNC();
                Cnc.SWP.Mode = 4;
                // Both counters are checked only after Await, because the reset and the mode
                // change are not asserted to raise their events synchronously.
                Assert.True(Await(() => raised > 0 && modes > 0));
                Assert.Equal((Cnc.ECncMode)4, Cnc.State.CncMode);
                // The second mode change is read back at once without Await, so the CncMode
                // readback itself does not depend on event delivery.
                Cnc.SWP.Mode = 2;
                Assert.Equal((Cnc.ECncMode)2, Cnc.State.CncMode);
            }
            finally { Cnc.OnResetHappen -= h; Cnc.OnCncModeChanged -= m; }
            Cnc.ExecuteBlocks("G91 G01 X1.0 F100");
            // A valid macro assignment is expected to produce an empty result string.
            Assert.Equal("", Cnc.ParseMacro("#1=2", 0));
            Cnc.ClearHint();
            Cnc.ClearHistory();
            Assert.True(Cnc.Restart());
            Cnc.NcStartControlSystem();
            Cnc.SWP.CycleStart();
            Cnc.SWP.FeedHold();
            Cnc.SWP.Jog(1, true, true);
            Cnc.SWP.MPG(true);
            Cnc.SWP.SetJogOverride(50);
            Cnc.SWP.SetSpindleOverride(80);
            Cnc.SWP.SetRapidTravelOverride(25);
            // The feedrate override was never set, so it must not answer the rapid one.
            Assert.Equal(new[] { 25, 80, 0 }, new[] { Cnc.GetRapidTravelOverride(), Cnc.GetSpindleOverride(1), Cnc.GetFeedrateOverride() });
            // Resetting first makes the empty check independent of whatever earlier facts left in
            // the stream. One short block makes it non-empty, a string one character longer than
            // MaxCmdSizeInChar is refused, and a second reset empties it again.
            Cnc.DNC.Reset();
            Assert.True(Cnc.DNC.IsStreamEmpty());
            Assert.True(Cnc.DNC.PutBlocks("G01 X1\n"));
            Assert.False(Cnc.DNC.PutBlocks(new string('X', Cnc.DNC.MaxCmdSizeInChar() + 1)));
            Assert.False(Cnc.DNC.IsStreamEmpty());
            Cnc.DNC.Reset();
            Assert.True(Cnc.DNC.IsStreamEmpty());
        }

        [Fact]
        public void Param_SchemaExportImportAndPrecision()
        {
            // Entry 130 must report number 130 and the full int range as its bounds, so both 777
            // and 1 are legal values to write below.
            TParamSpec[] schema = Cnc.Param.GetSchema();
            Assert.True(schema.Length > 130);
            Assert.Equal(new[] { 130, int.MaxValue, int.MinValue }, new[] { schema[130].No, schema[130].UBound, schema[130].LBound });
            // This is a backslash path on the controller disk. The same file is reused: the param
            // round trip finishes importing before the registry export writes to it, so the two
            // round trips must stay in this order.
            string file = "\\DiskC\\CncJobsTests\\param.txt";
            // The live value is overwritten with 1 after the export. Reading 777 afterwards
            // therefore proves the import took the value from the file, not from memory.
            Cnc.Param[130] = 777;
            Cnc.ExportParamToFile(file);
            Cnc.Param[130] = 1;
            Cnc.ImportParamFromFile(file);
            Assert.Equal(777, Cnc.Param[130]);
            Cnc.RegistryVar[130] = 55;
            Cnc.ExportRegistryToFile(file);
            Cnc.RegistryVar[130] = 1;
            Cnc.ImportRegistryFromFile(file);
            Assert.Equal(55, Cnc.RegistryVar[130]);
            // Only some fields of each record are set, and the assert checks only those. Record 4
            // also shows that a negative PostTA round-trips.
            Cnc.PrecisionRecord[1] = new TPrecisionRecord { PostTA = 12, ChordErrTol = 3 };
            Cnc.PrecisionRecord[4] = new TPrecisionRecord { PostTA = -7, CornerFeedrate = 900 };
            TPrecisionRecord r1 = Cnc.PrecisionRecord[1], r4 = Cnc.PrecisionRecord[4];
            Assert.Equal(new[] { 12, 3, -7, 900 }, new[] { r1.PostTA, r1.ChordErrTol, r4.PostTA, r4.CornerFeedrate });
            Cnc.RestorePrecisionParamDefault();
        }

        [Fact]
        public void Registry_NumbersStringsAndVariables()
        {
            Cnc.RegistryVar[140] = -5;
            Assert.Equal(-5, Cnc.RegistryVar[140]);
            // The text contains non-ASCII letters, so the assert confirms that Put, Get and
            // Polling all keep characters outside ASCII.
            Cnc.RegistryVar.PutString(150, "Ünïcode ok");
            Assert.Equal("Ünïcode ok", Cnc.RegistryVar.GetString(150));
            Assert.Equal("Ünïcode ok", Cnc.RegistryVar.PollingString(150));
            Cnc.EditProgramName = "O0001.nc";
            Assert.Equal("O0001.nc", Cnc.EditProgramName);
            Cnc.GlobalVar[160] = 12;
            // The indexer returns object, so Convert is used instead of a cast, which would fail
            // if the boxed type differed.
            Assert.Equal(12, Convert.ToInt32(Cnc.GlobalVar[160]));
            Cnc.GlobalVar[161] = 2.5;
            Assert.Equal(2.5, Convert.ToDouble(Cnc.GlobalVar[161]));
            // Dump(160, 2) covers indexes 160 and 161, so element 1 is the 2.5 written above.
            Assert.Equal(2.5, Convert.ToDouble(Cnc.GlobalVar.Dump(160, 2)[1]));
            Cnc.GlobalVar.PutString(170, "glob");
            Assert.Equal("glob", Cnc.GlobalVar.GetString(170));
            Assert.Equal(12, Convert.ToInt32(Cnc.GlobalVar.Polling(160)));
            Cnc.SystemVar[1, 100] = 3.5;
            Cnc.SystemVar[2, 101] = -8;
            Assert.Equal(new object[] { 3.5, -8 }, new[] { Cnc.SystemVar[1, 100], Cnc.SystemVar[2, 101] });
            // Index 101 is empty in group 1 and reads Vacant, while group 2's index 101 holds -8.
            // This shows that each group keeps its own variables.
            Assert.Equal(new object[] { 3.5, new Vacant() }, Cnc.SystemVar.Dump(1, 100, 2));
            Assert.Equal(-8, Cnc.SystemVar.Dump(2, 100, 2)[1]);
            // Coordinate-state and axis variables that were never written read as Vacant, not
            // zero.
            Assert.IsType<Vacant>(Cnc.CoordStateVar[1, 100]);
            Assert.IsType<Vacant>(Cnc.AxisVar[1, 1]);
            Assert.Equal(Cnc.DebugVar.Length, Cnc.DebugVar.Dump(0, Cnc.DebugVar.Length).Length);
        }

        [Fact]
        public void Plc_BitsRegistersTimersCountersAndForce()
        {
            Cnc.PLC.IBit[210] = 1;
            Cnc.PLC.CBit[210] = 1;
            Cnc.PLC.SBit[210] = 1;
            Assert.Equal(1, Cnc.PLC.IBit[210]);
            Assert.Equal(1, Cnc.PLC.CBit[210]);
            Assert.Equal(1, Cnc.PLC.SBit[210]);
            // The dump covers 209, 210 and 211. Only 210 was set, so the result is {0, 1, 0}.
            Assert.Equal(new byte[] { 0, 1, 0 }, Cnc.PLC.CBit.Dump(209, 3));
            // Put writes three consecutive bits starting at 220, and the dump reads the same span
            // back.
            Cnc.PLC.IBit.Put(220, 3, new byte[] { 1, 0, 1 });
            Assert.Equal(new byte[] { 1, 0, 1 }, Cnc.PLC.IBit.Dump(220, 3));
            Assert.Equal(0, Cnc.PLC.ABit[210]);
            // Forcing with hold true sets the output bit and marks it held. GetHoldArray(231) asks
            // for 231 entries, just enough to index 230, and ReleaseHold clears that mark.
            Assert.True(Cnc.PLC.OBit.Force(230, 1, true));
            Assert.Equal(1, Cnc.PLC.OBit[230]);
            Assert.Equal(1, Cnc.PLC.OBit.GetHoldArray(231)[230]);
            Assert.True(Cnc.PLC.OBit.ReleaseHold(230));
            Assert.Equal(0, Cnc.PLC.OBit.GetHoldArray(231)[230]);
            // Both input bits 240 and 241 are forced and held. ReleaseHoldBits must then clear the
            // IBit hold as well, as the next assert shows.
            Assert.True(Cnc.PLC.IBit.ForceArray(240, 2, new byte[] { 1, 1 }, true));
            Assert.Equal(1, Cnc.PLC.IBit.GetHoldArray(242)[241]);
            Assert.True(Cnc.PLC.ReleaseHoldBits());
            Assert.Equal(0, Cnc.PLC.IBit.GetHoldArray(242)[241]);
            Cnc.PLC.RRegister[250] = 4242;
            Assert.Equal(4242, Cnc.PLC.RRegister[250]);
            Assert.Equal(4242, Cnc.PLC.RRegister.Dump(250, 1)[0]);
            // The string mixes ASCII with a CJK character, checking that register strings keep
            // multi-byte text through both Get and Polling.
            Cnc.PLC.RRegister.PutString(260, "R-string 字");
            Assert.Equal("R-string 字", Cnc.PLC.RRegister.GetString(260));
            Assert.Equal("R-string 字", Cnc.PLC.RRegister.PollingString(260));
            // Timers and counters were never configured, so their fields read 0, while each Dump
            // still returns the requested number of records.
            Assert.Equal(0, Cnc.PLC.Timer[3].Setting);
            Assert.Equal(4, Cnc.PLC.Timer.Dump(0, 4).Length);
            Assert.Equal(0, Cnc.PLC.Counter[3].Count);
            Assert.Equal(4, Cnc.PLC.Counter.Dump(0, 4).Length);
            Assert.True(Cnc.PLC.Timer.Length > 0);
            Cnc.PLC.bForceIOEnable = true;
            Assert.True(Cnc.PLC.bForceIOEnable);
            // The reload status must report a supported version and no controller state error.
            TReloadStatus rs = Cnc.PLC.Reload();
            Assert.True(rs.isVersionSupport && !rs.bCncStateErr);
            // Out-of-range entries are dropped and the rest keep their order. Given {5, -1, 40000,
            // 7}, both -1 and 40000 go, leaving {5, 7}.
            Cnc.SetCheckRegister(new[] { 5, -1, 40000, 7 });
            Assert.Equal(new[] { 5, 7 }, Cnc.CheckedRegister);
        }

        [Fact]
        public void Polling_ReadsWhatWasWritten()
        {
            // Each store is written just before polling, so every Polling call below is expected
            // to return the value written here.
            Cnc.GlobalVar[161] = 2.5;
            Cnc.Param[300] = 9;
            Cnc.PLC.RRegister[300] = 8;
            Cnc.RegistryVar[300] = 7;
            Cnc.PLC.CBit[300] = 1;
            Cnc.SystemVar[3, 120] = 4.5;
            Assert.Equal(9, Cnc.Param.Polling(300));
            Assert.Equal(8, Cnc.PLC.RRegister.Polling(300));
            Assert.Equal(7, Cnc.RegistryVar.Polling(300));
            Assert.Equal(1, Cnc.PLC.CBit.Polling(300));
            Assert.Equal(0, Cnc.State.Polling(4));
            Assert.Equal(0, Cnc.PLC.Timer.Polling(3).Elapse);
            Assert.Equal(0, Cnc.PLC.Counter.Polling(3).Count);
            Assert.IsType<Vacant>(Cnc.CoordStateVar.Polling(1, 3));
            Assert.Equal(2.5, Cnc.GlobalVar.Polling(161));
            Assert.Equal(4.5, Cnc.SystemVar.Polling(3, 120));
            // Index 120 in group 3 holds 4.5, but its neighbour 121 was never written and polls as
            // Vacant.
            Assert.IsType<Vacant>(Cnc.SystemVar.Polling(3, 121));
            var devs = new List<CncDeviceObject> { new CncDeviceObject(EDevice_Type.PARAM, 300) };
            // The same handle value is passed to register and to unregister the PARAM 300 buffer.
            Cnc.RegisterDeviceBuffer((IntPtr)77, devs);
            Cnc.UnRegisterDeviceBuffer((IntPtr)77);
        }

        [Fact]
        public void Alarm_NoneArePending()
        {
            // With no alarms, the count is 0 and each getter returns null rather than an empty
            // collection.
            Assert.Equal(0, Cnc.Alarm.PendingCount);
            Assert.Null(Cnc.Alarm.GetPending());
            Assert.Null(Cnc.Alarm.GetHistory());
            Assert.Null(Cnc.Alarm.GetHistoryDuration());
        }

        [Fact]
        public void ToolsFramesAndMCodeGroups()
        {
            var mill = new Cnc.TMillTool { RadiusGeometry = 5, LengthWear = 0.25 };
            // Tool 3 is written with the radius-geometry selector, yet the assert below also
            // expects its LengthWear of 0.25 to come back.
            Cnc.ToolTable.Mill.PutMillTool(mill, 3, Cnc.ToolCompenstation.MillRadiusGeometry);
            Cnc.ToolTable.Mill[7] = new Cnc.TMillTool { RadiusWear = -0.5, LengthGeometry = 120 };
            Cnc.TMillTool m3 = Cnc.ToolTable.Mill[3], m7 = Cnc.ToolTable.Mill[7];
            // The array literal infers double[], so the int-looking values compare as doubles.
            Assert.Equal(new[] { 5, 0.25, -0.5, 120 }, new[] { m3.RadiusGeometry, m3.LengthWear, m7.RadiusWear, m7.LengthGeometry });
            var lathe = new Cnc.TLatheTool { ToolNose = 3, RadiusWear = 0.1, ToolAngle = 30 };
            lathe.LengthGeometry[11] = 42;
            // LengthGeometry is an array, and slot 11 must come back as 42 through indexer 4.
            Cnc.ToolTable.Lathe.PutLatheTool(lathe, 4, 1, Cnc.ToolCompenstation.LatheLengthGeometry);
            Cnc.TLatheTool l4 = Cnc.ToolTable.Lathe[4];
            Assert.Equal(new[] { 3, 0.1, 42, 30 }, new[] { l4.ToolNose, l4.RadiusWear, l4.LengthGeometry[11], l4.ToolAngle });
            Assert.Equal(64, Cnc.ToolTable.Mill.Length);
            var f0 = new TWorkpieceFrame { Exchange = 1 };
            var f2 = new TWorkpieceFrame { Exchange = 2 };
            f0.Origin[0] = 10.5;
            f2.Origin[15] = -3;
            f2.bMirror[1] = true;
            f2.Angle[2] = 90;
            Cnc.WorkpieceFrame[0] = f0;
            Cnc.WorkpieceFrame[2] = f2;
            TWorkpieceFrame g0 = Cnc.WorkpieceFrame[0], g2 = Cnc.WorkpieceFrame[2];
            // The expected values are written as -3.0 and 90.0 because object[] compares boxed
            // values with Equals, and a boxed int -3 would not equal a boxed double -3.
            Assert.Equal(new object[] { 1, 10.5, 2, -3.0, true, 90.0 }, new object[] { g0.Exchange, g0.Origin[0], g2.Exchange, g2.Origin[15], g2.bMirror[1], g2.Angle[2] });
            var mz = new Cnc.TMCodeGroupTableZone();
            // A fresh table reports nNum 0, and group 9 already has 5 M-code slots, so index 4
            // below is the last valid slot.
            TMCodeGroupTable t = mz.GetMCodeGroupTable();
            Assert.Equal(new[] { 0, 5 }, new[] { t.nNum, t.Table.MCodeGroup[9].nMCode.Length });
            t.nNum = 2;
            t.Table.MCodeGroup[0].nMCode[0] = 30;
            t.Table.MCodeGroup[9].nNum = 1;
            t.Table.MCodeGroup[9].nMCode[4] = 99;
            // The edited table is written back and then fetched again, so the final assert checks
            // stored values, not the local copy.
            Assert.True(mz.SetMCodeGroupTable(t));
            t = mz.GetMCodeGroupTable();
            Assert.Equal(new[] { 2, 30, 1, 99 }, new[] { t.nNum, t.Table.MCodeGroup[0].nMCode[0], t.Table.MCodeGroup[9].nNum, t.Table.MCodeGroup[9].nMCode[4] });
        }

        [Fact]
        public void OptionsAndUseTime_StayLocked()
        {
            Assert.Equal(Cnc.EOptionStatus.Disabled, Cnc.OptionProtect.isOptionEnabled(1));
            // Pass keys return 0 and remote unlock returns -1, leaving the option and the use-time
            // lock as they were.
            Assert.Equal(0, Cnc.OptionProtect.putPassKey("0123456789"));
            Assert.Equal(0, Cnc.UseTime.putPassKey("0123456789"));
            Assert.Equal(-1, Cnc.UseTime.AcceptRemoteUnlock());
            Assert.False(Cnc.UseTime.isRequestAccpetRemoteUnlock);
            Assert.Equal("", Cnc.OptionProtect.SerialNo);
            Assert.Equal(0, Cnc.UseTime.Status);
            Assert.False(Cnc.UseTime.NoLimit);
            Assert.Equal(0, Cnc.UseTime.TimeRemain);
        }

        [Fact]
        public void Hardware_DecodesZeroAnswers()
        {
            // Hardware and firmware queries that return nothing decode to an empty string or 0
            // rather than throwing.
            Assert.Equal("", Cnc.Hardware.MainBoardPlatformName);
            Assert.Equal(0, Cnc.Hardware.CPUTemperature);
            Assert.Equal(0, Cnc.Firmware.IOENCSupportFuncNum);
            int major, minor; string os;
            Cnc.GetOSInformation(out major, out minor, out os);
            Assert.Equal("", os);
            // The && chain stops at the first false, so a failed put skips the later ones, and the
            // assert fails either way.
            Assert.True(Cnc.PutPartCountNumber(5) && Cnc.PutRequiredPartCountNumber(20) && Cnc.PutTotalPartCountNumber(300));
            Assert.Equal(new[] { 5, 20, 300 }, new[] { Cnc.GetPartCountNumber(), Cnc.GetRequiredPartCountNumber(), Cnc.GetTotalPartCountNumber() });
            Assert.Equal(0, Cnc.GetAxisLoad(1));
            Assert.True(Cnc.SetSpdPosingHomeOffset(1, 1800) && Cnc.SetSpdPosingHomeOffset(2, -45));
            Assert.Equal(new[] { 1800, -45 }, new[] { Cnc.GetSpdPosingHomeOffset(1), Cnc.GetSpdPosingHomeOffset(2) });
            // The outputs start at -1, -1 and true, so reading 0, 0 and false proves the call
            // wrote all three.
            int li = -1, lo = -1; bool good = true;
            Assert.True(Cnc.IOMap_GetTableLength(ref li, ref lo, ref good));
            Assert.Equal(new object[] { 0, 0, false }, new object[] { li, lo, good });
            var mapI = new TMapTable[2];
            var mapO = new TMapTable[1];
            mapI[1].Table_RW = new TReadWriteTable { nStartBit = 16, nBitType = 1 };
            mapO[0].Table_RW = new TReadWriteTable { nStartBit = 40, nBitType = 2 };
            bool saved = false; int msg = -1; string text = null;
            Assert.True(Cnc.IOMap_SaveTable(2, 1, mapI, mapO, ref saved, ref msg, ref text) && saved);
            // Fresh arrays replace the saved ones before loading. Matching values must therefore
            // come from the load, not from the arrays passed to save. The untouched mapI[0] reads
            // back 0.
            mapI = new TMapTable[2];
            mapO = new TMapTable[1];
            Assert.True(Cnc.IOMap_LoadTable(2, 1, ref mapI, ref mapO));
            Assert.Equal(new[] { 0, 16, 1, 40, 2 }, new[] { mapI[0].Table_RW.nStartBit, mapI[1].Table_RW.nStartBit, mapI[1].Table_RW.nBitType, mapO[0].Table_RW.nStartBit, mapO[0].Table_RW.nBitType });
            var cfg = new TMakerConfigInfo();
            Assert.True(Cnc.GetMakerConfigInfo(ref cfg));
            Assert.Equal("", cfg.Model);
            // The put replaces the whole record: MachSN was not given and reads back as an empty
            // string.
            Assert.True(Cnc.PutMakerConfigInfo(new TMakerConfigInfo { Model = "MX-500", Phone = "555-0100" }));
            Assert.True(Cnc.GetMakerConfigInfo(ref cfg));
            Assert.Equal(new[] { "MX-500", "", "555-0100" }, new[] { cfg.Model, cfg.MachSN, cfg.Phone });
            Assert.False(Cnc.DriverDevice.isReady);
            Assert.Equal(0, Cnc.DriverDevice.SynDevNum);
            bool alarm = true;
            Assert.False(Cnc.DriverDevice.OpenBootMode(1, ref alarm));
            Assert.Equal(0, Cnc.ServoNet.GetProtocotlType());
            // The two writes differ in their first and third arguments and in their values, and
            // each is read back separately into its own variable.
            Cnc.ServoNet.WriteData(1, 0x6040, 0, 15);
            Cnc.ServoNet.WriteData(2, 0x6040, 1, -3);
            int v1 = 0, v2 = 0;
            Cnc.ServoNet.ReadData(1, 0x6040, 0, ref v1);
            Cnc.ServoNet.ReadData(2, 0x6040, 1, ref v2);
            Assert.Equal(new[] { 15, -3 }, new[] { v1, v2 });
            var err = new TECAMProfileErrorInfo();
            double[] outData = new double[4];
            Assert.False(Cnc.ECam.GetECamProfileParams(1, 1, 100, new double[4], ref err, ref outData));
        }

        [Fact]
        public void OpLog_PostFlushReadAndListener()
        {
            // Two entries are posted and flushed before reading, so the reader can see them.
            Assert.True(Cnc.OPLogPost(new Cnc.TOPLog(0xA832, 0x105)));
            Assert.True(Cnc.OPLogPost(new Cnc.TOPLog(0xA833, 0x7)));
            Assert.True(Cnc.OPLogFlush());
            var reader = new Cnc.OPLogReader();
            // ReadNext(256) returns up to 256 entries, and ReadCount must equal the number
            // actually returned.
            Cnc.TOPLog[] log = reader.ReadNext(256);
            Assert.Equal(log.Length, reader.ReadCount);
            // Skip(Length - 2) keeps only the last two entries. SelectMany flattens them into ID,
            // Data pairs in posting order.
            Assert.Equal(new[] { 0xA832, 0x105, 0xA833, 0x7 }, log.Skip(log.Length - 2).SelectMany(l => new int[] { l.ID, l.Data }));
            // The reader has already consumed everything, so a further read returns an empty
            // array.
            Assert.Empty(reader.ReadNext(2));
            // The listener handle from Init is used for register, dump, unregister and deinit in
            // that order. No event was triggered, so the dump returns 0 with no records.
            int user = Cnc.Listener_Init(1024);
            Cnc.Listener_Register(user, new Cnc.CEvt(), 1, 0);
            var recs = new List<DataRecord>();
            Assert.Equal(0, Cnc.Listener_DumpRecords(user, ref recs));
            Assert.Empty(recs);
            Cnc.Listener_Unregister(user, new Cnc.CEvt(), 1, 0);
            Cnc.Listener_Deinit(user);
        }

        [Fact]
        public void Dirs_DeviceStringsAndResources()
        {
            // Environment variables can redirect the MMI and controller-disk roots, with /tmp
            // paths used when they are unset.
            string mmi = Environment.GetEnvironmentVariable("OCSTUB_MMI_DIR") ?? "/tmp/ocstub-mmi";
            string cnc = Environment.GetEnvironmentVariable("OCSTUB_CNC_DISK") ?? "/tmp/ocstub-cnc-disk";
            Directory.CreateDirectory(Path.Combine(mmi, "JobsMMI"));
            Assert.Equal(Path.Combine(mmi, "JobsMMI"), Cnc.LookupMMIDirs("JobsMMI"));
            Assert.Equal("", Cnc.LookupMMIDirs("NoSuchDir"));
            // LookupDirs finds the same MMI directory, but for a missing name it returns null
            // where LookupMMIDirs returns an empty string.
            Assert.Equal(Path.Combine(mmi, "JobsMMI"), Cnc.LookupDirs("JobsMMI"));
            Assert.Null(Cnc.LookupDirs("NoSuchDir"));
            string dir = Path.Combine(cnc, "JobsDir");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.nc"), "G00");
            File.WriteAllText(Path.Combine(dir, "b.nc"), "G01 X1");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // Controller directories are named relative to the disk root with a leading backslash.
            // The file list is semicolon-terminated and leaves out the sub directory.
            Assert.Equal("\\JobsDir", Cnc.LookupCncDirs("JobsDir"));
            Assert.Equal("", Cnc.LookupCncDirs("NoSuchDir"));
            Assert.Equal("a.nc;b.nc;", Cnc.GetCncDirFiles("\\JobsDir"));
            TMyFileInfo b = Cnc.GetCncDirFilesInfo("\\JobsDir").Single(i => i.cFileName == "b.nc");
            // The file holds the six characters "G01 X1", so its low size word is 6.
            Assert.Equal(6u, b.nFileSizeLow);
            // 197 characters plus ".nc" makes a 200-character name, which must come back whole.
            string longName = new string('n', 197) + ".nc";
            Directory.CreateDirectory(Path.Combine(cnc, "JobsLong"));
            File.WriteAllText(Path.Combine(cnc, "JobsLong", longName), "");
            Assert.Equal(longName, Cnc.GetCncDirFilesInfo("\\JobsLong").Single().cFileName);
            // The FILETIME halves are joined as high << 32 | low. Casting low to uint stops a
            // negative int from sign-extending over the high half.
            long ft = ((long)b.ftLastWriteTime.dwHighDateTime << 32) | (uint)b.ftLastWriteTime.dwLowDateTime;
            // Both times are cut to whole seconds (ticks / 10,000,000), so sub-second differences
            // in resolution do not fail the comparison.
            Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(dir, "b.nc")).Ticks / 10000000, DateTime.FromFileTimeUtc(ft).Ticks / 10000000);
            Assert.True(Cnc.GetCncFreeSpace() > 0);
            // Free space is compared in millions of bytes, so small changes between the two calls
            // do not break equality.
            Assert.Equal(Cnc.GetCncFreeSpace() / 1000000, Cnc.GetDiskFreeSpace("\\JobsDir") / 1000000);
            Cnc.PutDeviceValueString("R100", "%d", "42");
            Assert.Equal("42", Cnc.GetDeviceValueString("R100", "%d"));
            ResMap.FilenameFilter = "*.nc";
            Assert.Equal("*.nc", ResMap.FilenameFilter);
            // A key with no resource comes back unchanged from Lookup.
            Assert.Equal("Key.A", ResMap.Lookup("Key.A"));
            ResMap.Locale = 3;
            Assert.Equal(3, ResMap.Locale);
            Assert.EndsWith("Common", ResMap.CommonDirectory);
        }
    }
}
