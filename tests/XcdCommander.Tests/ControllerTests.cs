using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Xunit;

namespace XcdCommander.Tests
{
    public class ControllerTests : IDisposable
    {
        readonly DeviceStandin.Server server = StandIn.Start(d => { d.Serial = 0x0A0B0C0D; d.Firmware = new byte[] { 2, 1, 0, 7 }; });
        readonly Xcd2Controller controller;

        public ControllerTests()
        {
            controller = StandIn.Connect(server);
        }

        public void Dispose()
        {
            controller.CommClose();
            server.Pty.Close();
        }

        [Fact]
        public void GetVersionReadsTheIdentityWithTheSerialLeastSignificantByteFirst()
        {
            byte[] version = new byte[4], type = new byte[2], app = new byte[4], reply;
            uint serial = 0;
            // The serial must come back as the one number 0x0A0B0C0D and the version as the preset
            // firmware bytes, with family and type then checked against XCD2 and S707.
            Assert.True(controller.GetVersion(ref version, ref serial, ref type, ref app, out reply));
            Assert.Equal(0x0A0B0C0Du, serial);
            Assert.Equal(new byte[] { 2, 1, 0, 7 }, version);
            Assert.Equal(Xcd2Controller.DeviceFamily.FamilyXcd2, controller.GetDeviceType().DevFamily);
            Assert.Equal(Xcd2Controller.DeviceType.DevType_S707, controller.GetDeviceType().DevType);
        }

        [Fact]
        public void VariablesSplitAcrossPacketsReadBackWhatWasWritten()
        {
            // Ids 100 to 124 are read but only 100 to 114 written, each with half its id, so 100
            // holds 50 and the other ten must read 0.
            ushort[] ids = Enumerable.Range(100, 25).Select(i => (ushort)i).ToArray();
            float[] values = ids.Take(15).Select(i => i * 0.5f).ToArray();
            Assert.True(controller.WriteVars(ids.Take(15).ToArray(), values));
            float[] read = controller.ReadVars(ids);
            Assert.Equal(values, read.Take(15));
            Assert.All(read.Skip(15), v => Assert.Equal(0f, v));
        }

        [Fact]
        public void AxisWritesLeaveTheOtherAxisUntouched()
        {
            Assert.True(controller.WriteVarAxis(40, 2.25f, 1));
            // Variable 40 is written on axis 1 only, so reading it on axes 0 and 1 gives 0 and
            // 2.25.
            Assert.Equal(new[] { 0f, 2.25f }, controller.ReadVarsAxis(new ushort[] { 40, 40 }, new[] { 0, 1 }));
            Assert.Equal(2.25f, controller.ReadVarAxis(40, 1));
        }

        [Fact]
        public void DisableWriteRefusesWriteVars()
        {
            controller.DisableWrite = true;
            // With DisableWrite set the call returns false, and variable 50 still reads 0 once
            // writing is allowed again.
            Assert.False(controller.WriteVars(new ushort[] { 50 }, new[] { 9f }));
            controller.DisableWrite = false;
            Assert.Equal(0f, controller.ReadVar(50));
        }

        [Fact]
        public void AReplyWithAWrongStopByteIsDiscardedAndTheNextTakenEvenAfterABusyPort()
        {
            // A path that does not exist is reported as busy.
            Assert.Equal(XCD_Commander.Communication.PortStatusBusy, controller.TestPort("/nonexistent/tty", 115200));
            var line = new DeviceStandin.Pty(Path.Combine(Path.GetTempPath(), "ttyXCDbroken" + Guid.NewGuid().ToString("N")));
            try
            {
                // Pointing comname at the symlink makes CommOpen open the slave side, whose master
                // this test reads and writes.
                controller.comname = line.Link;
                Assert.True(controller.CommOpen(115200));
                var answer = new Thread(() =>
                {
                    line.Read(new byte[64]);
                    // Two frames answer one request, each with the four header bytes, length 7
                    // (four body bytes plus 3) and a stop byte; the first stops with 0xDB, the
                    // second with 0xDA, and only the second body 4, 0, 7, 5 may be returned.
                    line.Write(new byte[] { 0xE4, 0xA5, 0xA4, 0xD5, 7, 4, 0, 7, 9, 0xDB, 0xE4, 0xA5, 0xA4, 0xD5, 7, 4, 0, 7, 5, 0xDA });
                });
                answer.Start();
                Assert.Equal(new byte[] { 4, 0, 7, 5 }, controller.SendPacket(XCD_Commander.Communication.LinkGrpCommands.GetChannelIndex));
                answer.Join();
            }
            finally
            {
                line.Close();
            }
        }

        [Fact]
        public void RepliesOfTheRightGroupToAnotherCommandAreRefused()
        {
            var line = new DeviceStandin.Pty(Path.Combine(Path.GetTempPath(), "ttyXCDforeign" + Guid.NewGuid().ToString("N")));
            try
            {
                controller.comname = line.Link;
                Assert.True(controller.CommOpen(115200));
                var answer = new Thread(() =>
                {
                    // The five replies answer, in order, the five calls below, each framed as
                    // header, body length plus 3, body and stop byte 0xDA.
                    foreach (byte[] body in new[] {
                        new byte[] { 17, 1, 99, 2, 1, 0, 7, 1, 2, 3, 4, 1, 1, 0, 0, 0, 0 }, // version layout, another command
                        new byte[] { 7, 6, 4, 0, 0, 0x20, 0x40 }, // a plain read's reply to an axis read
                        new byte[] { 4, 6, 6, 1 },                // a plain write's reply to an axis write
                        new byte[] { 4, 6, 0x86, 1 },             // an axis write's reply to a plain write
                        new byte[] { 3, 1, 23 } })                // an axis count without the count
                    {
                        line.Read(new byte[64]);
                        line.Write(new byte[] { 0xE4, 0xA5, 0xA4, 0xD5, (byte)(body.Length + 3) }.Concat(body).Concat(new byte[] { 0xDA }).ToArray());
                    }
                });
                answer.Start();
                byte[] version = new byte[4], type = new byte[2], app = new byte[4], reply;
                uint serial = 0;
                // Each call must reject its mismatched reply: GetVersion and both writes return
                // false, the axis read returns null, and GetAxisNum gives 1 when the count is
                // missing.
                Assert.False(controller.GetVersion(ref version, ref serial, ref type, ref app, out reply));
                Assert.Null(controller.ReadVarsAxis(new ushort[] { 40 }, new[] { 1 }));
                Assert.False(controller.WriteVarsAxis(new ushort[] { 40 }, new[] { 1f }, new[] { 1 }));
                Assert.False(controller.WriteVars(new ushort[] { 40 }, new[] { 1f }));
                Assert.Equal(1, controller.GetAxisNum());
                answer.Join();
            }
            finally
            {
                line.Close();
            }
        }

        [Fact]
        public void TestPortOnASilentPortFindsNoDevice()
        {
            var silent = new DeviceStandin.Pty(Path.Combine(Path.GetTempPath(), "ttyXCDsilent" + Guid.NewGuid().ToString("N")));
            try
            {
                // A pseudo-terminal nobody answers on is reported as unknown rather than busy.
                Assert.Equal(XCD_Commander.Communication.PortStatusUnknown, controller.TestPort(silent.Link, 115200));
                string name = controller.comname;
                Assert.Equal(XCD_Commander.Communication.PortStatusBusy, controller.TestPort("/nonexistent/tty", 115200));
                // A failed TestPort leaves comname as it was, CommOpen on a missing path fails,
                // and the controller reports closed afterwards.
                Assert.Equal(name, controller.comname);
                controller.comname = "/nonexistent/tty";
                Assert.False(controller.CommOpen(115200));
                controller.CommClose();
                Assert.False(controller.IsOpen());
            }
            finally
            {
                silent.Close();
            }
        }
    }
}
