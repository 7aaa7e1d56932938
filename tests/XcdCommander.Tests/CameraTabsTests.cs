using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XCD2_NanoCommander;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class CameraTabsTests : IDisposable
    {
        DeviceStandin.Server server;
        Form1 main;
        FormXcd2Control window;

        void Open(byte camera)
        {
            server = StandIn.Start(d => d.CameraType = camera);
            main = Ui.Connect(server);
            window = Ui.Open<FormXcd2Control>(main, "bControl");
            Ui.Pump(300);
        }

        public void Dispose()
        {
            Ui.Close(main, server);
        }

        T Find<T>(string name) where T : Control
        {
            return Ui.Find<T>(window, name);
        }

        bool HasTab(string name)
        {
            return Find<TabControl>("tcMain").TabPages.Cast<TabPage>().Any(p => p.Name == name);
        }

        void Show(string page)
        {
            var tabs = Find<TabControl>("tcMain");
            // Single throws when no page, or more than one, has that name, so showing a tab that
            // the camera type removed fails the test.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Name == page);
        }

        /// <summary>
        /// Only the first byte of the setting kept for a command number is returned; multi-byte
        /// settings such as 8 or 0x22 are read whole from Settings instead.
        /// </summary>
        byte Kept(int command)
        {
            return server.Device.Settings[command][0];
        }

        [Fact]
        public void TheThermalCameraSendsTheBytesItBuildsAndRefreshShowsThem()
        {
            Open(1);
            Assert.False(HasTab("tbCameraAc"));
            Show("tbCameraTh");
            Ui.Click(window, "bCheckCamTh");
            Assert.Equal("QuarkCam", Find<TextBox>("tbCamThType").Text);
            // The overlay box goes through its OnClick handler rather than Checked, and together
            // with FOV index 3 it leaves 0x19 in setting 5.
            Ui.Raise(Find<CheckBox>("cbFovOverlay"), "OnClick", EventArgs.Empty);
            Find<ComboBox>("cbFov").SelectedIndex = 3;
            Assert.Equal(0x19, Kept(5));
            Find<TrackBar>("tbZoom").Value = 2;
            // Setting Value alone raises no scroll event, so OnScroll is raised by hand for the
            // zoom change to count.
            Ui.Raise(Find<TrackBar>("tbZoom"), "OnScroll", EventArgs.Empty);
            Ui.Raise(Find<CheckBox>("cbFov10Sec"), "OnClick", EventArgs.Empty);
            Assert.Equal(0x15, Kept(5));
            Find<ComboBox>("cbOrientation").SelectedIndex = 1;
            Assert.Equal(0x08, Kept(11));
            Find<RadioButton>("rbHotIsBlack").Checked = true;
            Assert.Equal(0x08, Kept(7) & 0x08);
            Find<CheckBox>("cbCrossFont").Checked = true;
            Assert.Equal(0x02, Kept(15));
            Find<CheckBox>("cbAzElOverlay").Checked = true;
            Assert.Equal(0x01, Kept(4));
            Find<NumericUpDown>("nudSNN").Value = 300;
            Find<CheckBox>("cbSNN").Checked = true;
            // Setting 8 holds four bytes, 8 and 1 and then 300 low byte first: 0x2C + 1 × 256 =
            // 300.
            Assert.Equal(new byte[] { 8, 1, 0x2C, 1 }, server.Device.Settings[8]);

            Find<ComboBox>("cbFov").SelectedIndex = 0;
            Ui.Click(window, "bRefresh");
            Assert.Equal(0, Find<ComboBox>("cbFov").SelectedIndex);
            // Planting the 0x19 that index 3 with the overlay wrote earlier must make the next
            // refresh restore both controls, while the refresh before it left index 0.
            server.Device.Settings[5] = new byte[] { 0x19 };
            Ui.Click(window, "bRefresh");
            Assert.Equal(3, Find<ComboBox>("cbFov").SelectedIndex);
            Assert.True(Find<CheckBox>("cbFovOverlay").Checked);
            Assert.True(Find<CheckBox>("cbSNN").Checked);
            Assert.Equal(300, Find<NumericUpDown>("nudSNN").Value);
        }

        [Fact]
        public void TheActiveCameraDrivesShutterLaserOsdAexCvbsAnd3Dnr()
        {
            Open(2);
            Assert.False(HasTab("tbCameraTh"));
            Show("tbCameraAc");
            Find<ComboBox>("cbShutter").SelectedIndex = 10;
            // Index 10 writes 0xF8, which is 0x1F << 3, and index 9 writes 0x78, which is 0x0F <<
            // 3; the planted 0x1F << 3 must select index 10 again on refresh.
            Assert.Equal(0xF8, Kept(0x24));
            Find<ComboBox>("cbShutter").SelectedIndex = 9;
            Assert.Equal(0x78, Kept(0x24));
            Find<ComboBox>("cbShutter").SelectedIndex = 0;
            server.Device.Settings[0x24] = new byte[] { 0x1F << 3 };
            Ui.Click(window, "bRefresh");
            Assert.Equal(10, Find<ComboBox>("cbShutter").SelectedIndex);

            Find<ComboBox>("cbOrientationActive").SelectedIndex = 2;
            // Orientation index 2 gives 0x10 in setting 11 and the overlay box adds 0x01, so a
            // refresh from 0x11 must check the cleared box again.
            Assert.Equal(0x10, Kept(11));
            Find<CheckBox>("cbOrientationOverlayActive").Checked = true;
            Assert.Equal(0x11, Kept(11));
            Find<CheckBox>("cbOrientationOverlayActive").Checked = false;
            server.Device.Settings[11] = new byte[] { 0x11 };
            Ui.Click(window, "bRefresh");
            Assert.True(Find<CheckBox>("cbOrientationOverlayActive").Checked);
            Ui.Click(window, "button4");
            // button4 writes 3 << 3 to setting 0x20; with the key listener checked, Enter released
            // on the window writes 5 << 3, and leaving groupBox4 unchecks the listener.
            Assert.Equal(3 << 3, Kept(0x20));
            Find<CheckBox>("cbKeyListener").Checked = true;
            Ui.Raise(window, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            Assert.Equal(5 << 3, Kept(0x20));
            Ui.Raise(Find<GroupBox>("groupBox4"), "OnLeave", EventArgs.Empty);
            Assert.False(Find<CheckBox>("cbKeyListener").Checked);

            Find<NumericUpDown>("nudAEX").Value = 40;
            // AEX and CVBS land in the camera register bytes as the pair 0x30 then the value, at
            // offsets 7 and 0x27.
            Assert.Equal(new byte[] { 0x30, 40 }, server.Device.CameraRegisters.Skip(7).Take(2));
            Find<NumericUpDown>("nudCvbs").Value = 9;
            Assert.Equal(new byte[] { 0x30, 9 }, server.Device.CameraRegisters.Skip(0x27).Take(2));

            Find<CheckBox>("cb3DNREnabled").Checked = true;
            Find<NumericUpDown>("nud3DNRLevel").Value = 7;
            // The 3DNR level is sent only when Enter is pressed in its box.
            Ui.Raise(Find<NumericUpDown>("nud3DNRLevel"), "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(new byte[] { 0x08, 7, 0, 0 }, server.Device.Settings[0x22]);

            Find<NumericUpDown>("nudLaserPower").Value = 60;
            // Power box and track bar mirror each other both ways, and enabling the laser sends
            // the current power 60 as byte 1 of setting 0x30.
            Assert.Equal(60, Find<TrackBar>("tbLaserPower").Value);
            Find<CheckBox>("cbLaserEnabled").Checked = true;
            Assert.Equal(60, server.Device.Settings[0x30][1]);
            Find<TrackBar>("tbLaserPower").Value = 80;
            Ui.Raise(Find<TrackBar>("tbLaserPower"), "OnScroll", EventArgs.Empty);
            Assert.Equal(80, Find<NumericUpDown>("nudLaserPower").Value);
            Find<NumericUpDown>("nudLaserFreq").Value = 1000;
            Assert.Equal(1000, BitConverter.ToUInt16(server.Device.Settings[0x31], 1));
        }

        [Fact]
        public void BypassWritesAndReadsFollowEachCamerasByteLayout()
        {
            Open(1);
            Show("tbCameraDebug");
            // With camera type 1 the device field is off; a successful write turns the data box
            // green.
            Assert.False(Find<NumericUpDown>("udCamDev").Enabled);
            Find<NumericUpDown>("udCamReg").Value = 5;
            Find<NumericUpDown>("udCamData").Value = 0x1234;
            Ui.Click(window, "bCamWrite");
            Assert.Equal(Color.Green, Find<NumericUpDown>("udCamData").BackColor);
            Ui.Click(window, "bCamRead");
            Assert.Equal(0x1234, Find<NumericUpDown>("udCamRead").Value);
            Find<CheckBox>("cbCamHex").Checked = true;
            Assert.True(Find<NumericUpDown>("udCamRead").Hexadecimal);

            // After a write of -1, registers 5 and 6 must still hold 0x12 0x34, which also shows
            // the earlier 0x1234 was stored high byte first.
            Find<NumericUpDown>("udCamData").Value = -1;
            Ui.Click(window, "bCamWrite");
            Assert.Equal(new byte[] { 0x12, 0x34 }, server.Device.CameraRegisters.Skip(5).Take(2));

            Find<NumericUpDown>("udCamReg").Value = 0x90;
            Find<NumericUpDown>("udCamData").Value = 1;
            Ui.Click(window, "bCamWrite");
            // Register 0x90 is refused and turns the data box red, while a read of register 255
            // still turns the read box green.
            Assert.Equal(Color.Red, Find<NumericUpDown>("udCamData").BackColor);

            Find<NumericUpDown>("udCamReg").Value = 255;
            Ui.Click(window, "bCamRead");
            Assert.Equal(Color.Green, Find<NumericUpDown>("udCamRead").BackColor);
        }

        [Fact]
        public void AnActiveCameraBypassCarriesItsDeviceByte()
        {
            Open(2);
            Show("tbCameraDebug");
            // With camera type 2 the device byte, 0x30 here, is stored just ahead of the data
            // byte.
            Assert.True(Find<NumericUpDown>("udCamDev").Enabled);
            Find<NumericUpDown>("udCamReg").Value = 5;
            Find<NumericUpDown>("udCamDev").Value = 0x30;
            Find<NumericUpDown>("udCamData").Value = 0x5A;
            Ui.Click(window, "bCamWrite");
            Assert.Equal(new byte[] { 0x30, 0x5A }, server.Device.CameraRegisters.Skip(5).Take(2));
            Ui.Click(window, "bCamRead");
            Assert.Equal(0x5A, Find<NumericUpDown>("udCamRead").Value);
        }

        [Fact]
        public void WithoutACameraTheTypeShowsNone()
        {
            Open(0);
            Assert.Equal("None *", Find<TextBox>("tbCamAcType").Text);
        }
    }
}
