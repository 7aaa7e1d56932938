using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XCD2_NanoCommander;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class ControlWindowTests : IDisposable
    {
        /// <summary>
        /// These presets are what the gyro type box and the first cells of the orientation and
        /// drift grids show before any refresh.
        /// </summary>
        readonly DeviceStandin.Server server = StandIn.Start(d => { d.GyroType = 1; d.SetFloat(4379, 0, 1.5f); d.SetFloat(4370, 0, 0.25f); });
        readonly Form1 main;
        readonly FormXcd2Control window;

        public ControlWindowTests()
        {
            main = Ui.Connect(server);
            window = Ui.Open<FormXcd2Control>(main, "bControl");
            Ui.Pump(300);
        }

        public void Dispose()
        {
            Ui.Close(main, server);
        }

        void Show(string page)
        {
            var tabs = Ui.Find<TabControl>(window, "tcMain");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Name == page);
        }

        [Fact]
        public void TheGyroTablesFillAndADriftEditWritesNineVariables()
        {
            Assert.Equal("Mpu6000", Ui.Find<TextBox>(window, "tbGyroType").Text);
            // DataGridView cells are indexed column first, so [1, 0] is column 1 of row 0.
            Assert.Equal(1.5f, Ui.Find<DataGridView>(window, "dgvGyroOrient")[1, 0].Value);
            Show("tbGyro");
            var orient = Ui.Find<DataGridView>(window, "dgvGyroOrient");
            Ui.ClickCell(orient, 2, 0);
            // BeginEdit returning false after the click shows the orientation cell cannot be
            // edited.
            Assert.False(orient.BeginEdit(true));

            Ui.Find<TabControl>(window, "tbcGyroConfig").SelectedIndex = 1;
            var drift = Ui.Find<DataGridView>(window, "dgvGyroDrift");
            Assert.Equal(0.25f, drift[1, 0].Value);
            // The edit writes 3 to variable 4372 and must leave 4370, the source of the first
            // drift cell, at 0.25.
            Ui.EditCell(drift, 1, "3", 2);
            Assert.Equal(3f, server.Device.GetFloat(4372, 0));
            Assert.Equal(0.25f, server.Device.GetFloat(4370, 0));

            Ui.EditCell(drift, 2, "", 3);
            // An emptied cell reads back as 0 rather than staying empty.
            Assert.Equal(0f, drift[3, 2].Value);

            Ui.Find<CheckBox>(window, "cbGyroDrift").Checked = true;
            Ui.Click(window, "bRefresh");
            Assert.True(Ui.Find<CheckBox>(window, "cbGyroDrift").Checked);

            Ui.Click(window, "bGyroCalibration");
            // Calibration writes 1 to 0x1119 and 1000000 to 0x111A.
            Assert.Equal(1f, server.Device.GetFloat(0x1119, 0));
            Assert.Equal(1000000f, server.Device.GetFloat(0x111A, 0));
        }

        [Fact]
        public void OperationModeAndVelocitiesReachTheDevice()
        {
            Ui.Find<ComboBox>(window, "cbOperMode").SelectedIndex = 2;
            Assert.Equal(2, server.Device.ControlMode);
            Ui.Find<NumericUpDown>(window, "nudMaxVel").Value = 50;
            Assert.Equal(50, Ui.Find<NumericUpDown>(window, "nudVelX").Maximum);
            Ui.Find<NumericUpDown>(window, "nudVelX").Value = 20;
            Ui.Find<NumericUpDown>(window, "nudVelY").Value = -5;
            Assert.Equal(new[] { 20f, -5f }, server.Device.Velocity.Take(2));
            Ui.Find<NumericUpDown>(window, "nudVelX").Value = 0;
            Ui.Find<NumericUpDown>(window, "nudVelY").Value = 0;
            Assert.Equal(new[] { 0f, 0f }, server.Device.Velocity.Take(2));

            var ball = Ui.Find<XCD2_NanoCommander.Components.BallTracker>(window, "btVel");
            // The ball tracker is driven through its mouse handlers: a 2-pixel drag in x with the
            // left button down gives a nonzero second velocity within ±50, and releasing returns
            // both velocities to zero.
            Ui.Raise(ball, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Ui.Raise(ball, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 12, 10, 0));
            Assert.InRange(server.Device.Velocity[1], -50f, 50f);
            Assert.NotEqual(0f, server.Device.Velocity[1]);
            Ui.Raise(ball, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 12, 10, 0));
            Assert.Equal(new[] { 0f, 0f }, server.Device.Velocity.Take(2));
        }

        [Fact]
        public void TheBridgeConfiguresItsChannelsAndMovesBuffers()
        {
            Show("tpBridge");
            // Selecting channel 2 reads its setup from the value planted at 0x1300, which must
            // check SPI master and polarity and pick clock index 1.
            server.Device.SetFloat(0x1300, 0, 0x0B);
            Ui.Find<ComboBox>(window, "cbBrgChannel").SelectedIndex = 2;
            Assert.True(Ui.Find<CheckBox>(window, "cbBrgSpiMst").Checked && Ui.Find<CheckBox>(window, "cbBrgSpiPol").Checked);
            Assert.Equal(1, Ui.Find<ComboBox>(window, "cbBrgSpiClk").SelectedIndex);
            Ui.Find<ComboBox>(window, "cbBrgChannel").SelectedIndex = 1;
            Ui.Find<CheckBox>(window, "cbBrgI2cMst").Checked = true;
            Assert.Equal(1f, server.Device.GetFloat(0x1400, 0));
            var address = Ui.Find<NumericUpDown>(window, "nmBrgI2cAddr");
            address.Value = 0x51;
            // An address of 0x51 is taken back to 0x50 both in the box and in variable 5126.
            Assert.Equal(0x50, address.Value);
            Assert.Equal(0x50, server.Device.GetFloat(5126, 0));

            Ui.Find<ComboBox>(window, "cbBrgChannel").SelectedIndex = 0;
            Ui.Find<NumericUpDown>(window, "nudBrgBuffSize").Value = 3;
            Ui.Find<Be.Windows.Forms.HexBox>(window, "hbBrgTx").Text = "01 02 03";
            Ui.Click(window, "bBrgTxSend");
            Ui.Click(window, "bBrgRxRead");
            // With channel 0 and a 3-byte buffer, the bytes sent from the transmit hex box must
            // come back unchanged in the receive box.
            Assert.Equal("01 02 03", Ui.Find<Be.Windows.Forms.HexBox>(window, "hbBrgRx").Text);

            Ui.Find<NumericUpDown>(window, "nudBrgWrite").Value = 3;
            Ui.Click(window, "bBrgWrite");
            // A bridge write of 3 sets 0x1502 to 0, 0x1504 to 3 and 0x1500 to 16384.
            Assert.Equal(new[] { 0f, 3f, 16384f }, new[] { 0x1502, 0x1504, 0x1500 }.Select(v => server.Device.GetFloat(v, 0)));
            Ui.Click(window, "button1");
            Assert.StartsWith("Channel used: 0; Channel types: 0=0, 1=1, 2=2", window.Text);
        }

        [Fact]
        public void PowerSaveTogglesAndTheSineStreamsUntilStoppedOrClosed()
        {
            Show("tpPowerSave");
            Ui.Click(window, "buttonPowerSaveEnableDisable");
            // The power save button writes 1 to 0x3E2 and then offers Disable.
            Assert.Equal(1f, server.Device.GetFloat(0x3E2, 0));
            Assert.Equal("Disable", Ui.Find<Button>(window, "buttonPowerSaveEnableDisable").Text);

            Show("tabPage4");
            // Sent is called with an empty filter before each phase whose counts are checked; the
            // asserts near the end expect it to count only entries since its previous call.
            StandIn.Sent(server, "");
            Ui.Click(window, "button8");
            // The sine must move the position command above 1 and at most 10 within 2 s, and every
            // logged group 5 command 20 must carry a bracketed list of exactly four two-character
            // tokens; the log is locked while it is filtered.
            Assert.True(Ui.Pump(2000, () => server.Device.PositionCommand > 1 && server.Device.PositionCommand <= 10));
            lock (server.Log)
                Assert.All(server.Log.Where(l => l.StartsWith("grp 5 cmd 20")), l => Assert.Matches(@"^grp 5 cmd 20 \[(\S\S ){3}\S\S\]", l));
            Ui.Find<TextBox>(window, "textBox2").Text = "";
            Ui.Pump(100);
            // With textBox2 emptied, a second click stops the stream: the button reads Start Sine
            // Pos again and the position command stays put for 200 ms.
            Ui.Click(window, "button8");
            Assert.Equal("Start Sine Pos", Ui.Find<Button>(window, "button8").Text);
            double last = server.Device.PositionCommand;
            Ui.Pump(200);
            Assert.Equal(last, server.Device.PositionCommand);

            // The stream also ends when its window closes.
            Ui.Find<TextBox>(window, "textBox2").Text = "10";
            StandIn.Sent(server, "");
            Ui.Click(window, "button8");
            Ui.Pump(200);
            window.Close();
            // The first count covers the 200 ms streamed before the close; the second must be
            // zero, so no command 20 follows the close.
            Assert.NotEqual(0, StandIn.Sent(server, "grp 5 cmd 20"));
            Ui.Pump(200);
            Assert.Equal(0, StandIn.Sent(server, "grp 5 cmd 20"));
        }

        [Fact]
        public void AnUpgradeSendsEveryRecordReopensThePortAndARunningServoRefusesIt()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".nmuf");
            File.WriteAllBytes(file, new byte[] { 1, 2, 5, 1, 2, 1, 2, 4, 9, 9, 1, 4, 3 });
            Show("tbSwUpgrade");
            Ui.Answer(() => Ui.Click(window, "bLoadFile"), file);
            // A raw 0x100 at variable 900 makes the start refuse with the servo warning; clearing
            // it lets the next start reach Success! within 20 s.
            server.Device.SetRaw(900, 0, 0x100);
            Assert.Contains("Please make sure no XMS nor Servo is running prior to upgrade execution.", Ui.Answer(() => Ui.Click(window, "bStartUpgrade")));
            server.Device.SetRaw(900, 0, 0);
            Ui.Answer(() => Ui.Click(window, "bStartUpgrade"));
            var status = Ui.Find<Label>(window, "lStatus");
            Assert.True(Ui.Pump(20000, () => status.Visible && status.Text != ""));
            Assert.Equal("Success!", status.Text);

            // Stopped, the button waits for the worker; the run shows as cancelled.
            Ui.Answer(() =>
            {
                Ui.Click(window, "bStartUpgrade");
                Ui.Click(window, "bStartUpgrade");
                Ui.Click(window, "bStartUpgrade");
                Ui.Pump(20000, () => status.Visible);
            });
            Assert.Equal("Canceled!", status.Text);

            // With boot failing the run ends Failed!, reports the boot error and never sends group
            // 2 command 4.
            server.Device.BootFails = true;
            StandIn.Sent(server, "");
            var messages = Ui.Answer(() =>
            {
                Ui.Click(window, "bStartUpgrade");
                Ui.Pump(20000, () => status.Visible);
            });
            Assert.Equal("Failed!", status.Text);
            Assert.Contains("Boot error - StatusErrorPageWrite", messages);
            Assert.Equal(0, StandIn.Sent(server, "grp 2 cmd 4"));

            server.Device.BootFails = false;
            // A deleted upgrade file also ends the run as Failed!.
            File.Delete(file);
            Ui.Answer(() => { Ui.Click(window, "bStartUpgrade"); Ui.Pump(20000, () => status.Visible); });
            Assert.Equal("Failed!", status.Text);
            File.WriteAllBytes(file, new byte[] { 1, 2, 5, 1, 2, 1, 2, 4, 9, 9, 1, 4, 3 });
            StandIn.Sent(server, "");
            Ui.Answer(() => Ui.Click(window, "bStartUpgrade"));
            // Closing the window mid-run must still let group 2 command 4 through, after which the
            // shared controller must answer a read of variable 13.
            window.Close();
            Assert.True(Ui.Pump(20000, () => StandIn.Sent(server, "grp 2 cmd 4") > 0));
            Ui.Pump(1000);
            Assert.NotNull(Form1.Xcd2Controller.ReadVars(new ushort[] { 13 }));
        }

        [Fact]
        public void RefreshTheEncoderFilterGyroDebugAndASinglePosition()
        {
            server.Device.SetFloat(4379, 0, 2.5f);
            Ui.Click(window, "bRefresh");
            // This setup shows no tbBode tab, and refresh brings the changed 4379 into the
            // orientation grid.
            Assert.DoesNotContain(Ui.Find<TabControl>(window, "tcMain").TabPages.Cast<TabPage>(), p => p.Name == "tbBode");
            Assert.Equal(2.5f, Ui.Find<DataGridView>(window, "dgvGyroOrient")[1, 0].Value);

            var filter = Ui.Find<Biquad>(window, "encoderFilter");
            // The filter may sit on a tab page directly or one container below it, so both parents
            // are tried.
            Show((filter.Parent as TabPage ?? filter.Parent.Parent as TabPage).Name);
            Assert.True(Ui.Pump(3000, () => filter.GetBqType() == "Low-Pass"));
            Ui.Find<ComboBox>(window, "cbEncoderFilterAxis").SelectedIndex = 1;
            // Choosing axis 1 sends no group 6 command 134, each of the two cell edits sends one,
            // and the result lands on axis 1 of 0x1004 while axis 0 stays 0.
            Assert.Equal(0, StandIn.Sent(server, "grp 6 cmd 134"));
            Ui.EditCell(filter, 3, "0.7");
            Ui.EditCell(filter, 2, "100");
            Assert.Equal(2, StandIn.Sent(server, "grp 6 cmd 134"));
            Assert.NotEqual(0f, server.Device.GetFloat(0x1004, 1));
            Assert.Equal(0f, server.Device.GetFloat(0x1004, 0));
            Ui.EditCell(filter, 1, "Full Biquad");
            // Full Biquad must grow the grid to 6 rows; clicking column 1 of row 5 then shows Zero
            // Damping in its first column.
            Assert.True(Ui.Pump(1000, () => filter.Rows.Count == 6));
            Ui.ClickCell(filter, 1, 5);
            Assert.Equal("Zero Damping", filter[0, 5].Value);

            Show("tbGyro");
            Ui.Find<NumericUpDown>(window, "nudGyroReg").Value = 5;
            Ui.Find<NumericUpDown>(window, "nudGyroData").Value = 0x7A;
            Ui.Click(window, "bDBGGyroWrite");
            // A gyro debug write of 0x7A to register 5 is read straight back into the read box.
            Assert.Equal(0x7A, Ui.Find<NumericUpDown>(window, "nudGyroRead").Value);
            Ui.Find<CheckBox>(window, "cbHex").Checked = true;
            Assert.True(Ui.Find<NumericUpDown>(window, "nudGyroRead").Hexadecimal);

            Show("tabPage4");
            Ui.Find<TextBox>(window, "textBox3").Text = "12.5";
            Ui.Click(window, "button7");
            Assert.Equal(12.5, server.Device.PositionCommand);
        }
    }
}
