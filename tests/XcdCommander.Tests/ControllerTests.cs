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
            Assert.True(controller.GetVersion(ref version, ref serial, ref type, ref app, out reply));
            Assert.Equal(0x0A0B0C0Du, serial);
            Assert.Equal(new byte[] { 2, 1, 0, 7 }, version);
            Assert.Equal(Xcd2Controller.DeviceFamily.FamilyXcd2, controller.GetDeviceType().DevFamily);
            Assert.Equal(Xcd2Controller.DeviceType.DevType_S707, controller.GetDeviceType().DevType);
        }

        [Fact]
        public void VariablesSplitAcrossPacketsReadBackWhatWasWritten()
        {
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
            Assert.Equal(new[] { 0f, 2.25f }, controller.ReadVarsAxis(new ushort[] { 40, 40 }, new[] { 0, 1 }));
            Assert.Equal(2.25f, controller.ReadVarAxis(40, 1));
        }

        [Fact]
        public void DisableWriteRefusesWriteVars()
        {
            controller.DisableWrite = true;
            Assert.False(controller.WriteVars(new ushort[] { 50 }, new[] { 9f }));
            controller.DisableWrite = false;
            Assert.Equal(0f, controller.ReadVar(50));
        }

        [Fact]
        public void AReplyWithAWrongStopByteIsDiscardedAndTheNextTakenEvenAfterABusyPort()
        {
            Assert.Equal(XCD_Commander.Communication.PortStatusBusy, controller.TestPort("/nonexistent/tty", 115200));
            var line = new DeviceStandin.Pty(Path.Combine(Path.GetTempPath(), "ttyXCDbroken" + Guid.NewGuid().ToString("N")));
            try
            {
                controller.comname = line.Link;
                Assert.True(controller.CommOpen(115200));
                var answer = new Thread(() =>
                {
                    line.Read(new byte[64]);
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
        public void TestPortOnASilentPortFindsNoDevice()
        {
            var silent = new DeviceStandin.Pty(Path.Combine(Path.GetTempPath(), "ttyXCDsilent" + Guid.NewGuid().ToString("N")));
            try
            {
                Assert.Equal(XCD_Commander.Communication.PortStatusUnknown, controller.TestPort(silent.Link, 115200));
                Assert.Equal(XCD_Commander.Communication.PortStatusBusy, controller.TestPort("/nonexistent/tty", 115200));
            }
            finally
            {
                silent.Close();
            }
        }
    }
}
