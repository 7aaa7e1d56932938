using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XCD2_NanoCommander;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class WatchWindowTests : IDisposable
    {
        readonly DeviceStandin.Server server = StandIn.Start();
        readonly Form1 main;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory from
        /// before the change below.
        /// </summary>
        readonly string saved = Environment.CurrentDirectory;

        public WatchWindowTests()
        {
            // A fresh directory means the log search and the config file read only what this test
            // wrote.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            main = Ui.Connect(server);
        }

        public void Dispose()
        {
            // Windows close before the directory is restored, so files written on close still go
            // to the temporary directory.
            Ui.Close(main, server);
            Environment.CurrentDirectory = saved;
        }

        FormWatchWindow OpenWatch()
        {
            return Ui.Open<FormWatchWindow>(main, "bWatch");
        }

        static void Pick(ComboBox box, string item)
        {
            // An item that is not in the list gives index -1, which clears the selection.
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        [Fact]
        public void WatchedValuesFollowTheDeviceAndAWrittenValueReachesIt()
        {
            var watch = OpenWatch();
            Pick(Ui.Find<ComboBox>(watch, "WatchVar0"), "POS");
            Pick(Ui.Find<ComboBox>(watch, "WatchVar1"), "KP");
            // Slot 1 watches axis 1, so the write below must change KP on axis 1 and leave axis 0
            // at 0.
            Ui.Find<NumericUpDown>(watch, "WatchAxis1").Value = 1;
            server.Device.SetFloat(0, 0, 123.5f);
            Assert.True(Ui.Pump(3000, () => Ui.Find<TextBox>(watch, "WatchVarValue0").Text == "123.5"));

            Ui.Type(Ui.Find<TextBox>(watch, "WatchVarValue1"), "1.5");
            // The device id of KP sits at the same index in the id table as its name in the name
            // table.
            ushort kp = Compiler.RunTimeVarsIds[Compiler.RunTimeVarNames.IndexOf("KP")];
            Assert.Equal(1.5f, server.Device.GetFloat(kp, 1));
            Assert.Equal(0f, server.Device.GetFloat(kp, 0));
            Assert.True(Ui.Pump(3000, () => Ui.Find<TextBox>(watch, "WatchVarValue1").Text == "1.5"));

            Pick(Ui.Find<ComboBox>(watch, "WatchVar2"), "TPOS");
            Ui.Type(Ui.Find<TextBox>(watch, "WatchVarValue2"), "4");
            // The test expects a value typed for TPOS to leave the device at 0.
            Assert.Equal(0f, server.Device.GetFloat((ushort)Compiler.Vars.TPOS, 0));
        }

        [Fact]
        public void TheStatusWordEntryTakesOnlyEightHexDigitsAfter0x()
        {
            var watch = OpenWatch();
            var box = Ui.Find<TextBox>(watch, "WatchVarValue0");
            Pick(Ui.Find<ComboBox>(watch, "WatchVar0"), "900");
            // Each pair holds a refused entry and a fragment of the message it must show.
            foreach (var refused in new[] { Tuple.Create("0x123", "Must be 8 chars!"), Tuple.Create("0x1234567G", "Wrong Hex value!"),
                                            Tuple.Create("123", "Missing 0x"), Tuple.Create("10x1234567", "Missing 0x on start") })
            {
                var messages = Ui.Answer(() => Ui.Type(box, refused.Item1));
                Assert.Contains(messages, m => m.Contains(refused.Item2));
            }
            Assert.Equal(0u, server.Device.GetRaw(900, 0));
            Assert.Empty(Ui.Answer(() => Ui.Type(box, "0x00000112")));
            Assert.Equal(0x112u, server.Device.GetRaw(900, 0));
        }

        [Fact]
        public void AMonitorChannelIsSetUpOnTheDeviceAndNoneStopsIt()
        {
            var watch = OpenWatch();
            var variable = Ui.Find<ComboBox>(watch, "RtVar1");
            Ui.Find<NumericUpDown>(watch, "RtAxis1").Value = 1;
            Pick(variable, "KP");
            Ui.Type(Ui.Find<TextBox>(watch, "tbScaling1"), "2.5");
            // The test reads the monitor record as bytes 0–1 for the variable id, bytes 2–5 for
            // the scaling as a float and byte 6 for the axis.
            Assert.True(Ui.Pump(2000, () => server.Device.Monitors.ContainsKey(0) && BitConverter.ToSingle(server.Device.Monitors[0], 2) == 2.5f));
            ushort kp = Compiler.RunTimeVarsIds[Compiler.RunTimeVarNames.IndexOf("KP")];
            Assert.Equal(kp, BitConverter.ToUInt16(server.Device.Monitors[0], 0));
            Assert.Equal(1, server.Device.Monitors[0][6]);
            // Index 0 is the empty choice, which should remove channel 0 from the device.
            variable.SelectedIndex = 0;
            Assert.True(Ui.Pump(2000, () => !server.Device.Monitors.ContainsKey(0)));
        }

        [Fact]
        public void TheLogHoldsALinePerReportAfterTheWindowCloses()
        {
            var watch = OpenWatch();
            server.Device.SetFloat(0, 0, 7.25f);
            Pick(Ui.Find<ComboBox>(watch, "WatchVar0"), "POS");
            Ui.Pump(200);
            Ui.Find<CheckBox>(watch, "cbLog").Checked = true;
            Ui.Pump(1000);
            watch.Close();
            // The fresh directory must hold exactly one log; field 1 of each ", "-separated line
            // is the value.
            string[] lines = File.ReadAllLines(Directory.GetFiles(".", "*_*.txt").Single());
            Assert.True(lines.Length > 5);
            Assert.All(lines, l => Assert.Equal("7.25", l.Split(new[] { ", " }, StringSplitOptions.None)[1]));
        }

        [Fact]
        public void ChoicesSurviveClosingAndReopening()
        {
            var watch = OpenWatch();
            Pick(Ui.Find<ComboBox>(watch, "WatchVar2"), "KP");
            Ui.Find<NumericUpDown>(watch, "WatchAxis2").Value = 1;
            Pick(Ui.Find<ComboBox>(watch, "RtVar2"), "POS");
            Ui.Find<TextBox>(watch, "tbScaling2").Text = "0.5";
            watch.Close();
            Assert.Contains("<Var_2>", File.ReadAllText("XCD2_Config.xml"));

            watch = OpenWatch();
            Assert.Equal("KP", Ui.Find<ComboBox>(watch, "WatchVar2").Text);
            Assert.Equal(1, Ui.Find<NumericUpDown>(watch, "WatchAxis2").Value);
            Assert.Equal("POS", Ui.Find<ComboBox>(watch, "RtVar2").Text);
            Assert.Equal("0.5", Ui.Find<TextBox>(watch, "tbScaling2").Text);

            watch.Close();
            // The test expects a stored axis of 5 to show as 0 when the window reopens.
            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "RtAxis1", "5", true);
            Assert.Equal(0, Ui.Find<NumericUpDown>(OpenWatch(), "RtAxis1").Value);
        }
    }
}
