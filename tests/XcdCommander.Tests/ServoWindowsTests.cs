using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class ServoWindowsTests : IDisposable
    {
        readonly DeviceStandin.Server server = StandIn.Start(d => { d.SetFloat(13, 0, 1.25f); d.MoveMillis = 100; });
        readonly Form1 main;
        /// <summary>
        /// The working directory at construction time, restored in Dispose.
        /// </summary>
        readonly string saved = Environment.CurrentDirectory;

        public ServoWindowsTests()
        {
            // Set before connecting, so the XCD2_Config.xml that Flush writes, and that the test
            // later reads by relative path, lives in this folder.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            main = Ui.Connect(server);
        }

        public void Dispose()
        {
            Ui.Close(main, server);
            Environment.CurrentDirectory = saved;
        }

        FormServoTuning OpenTuning()
        {
            var window = Ui.Open<FormServoTuning>(main, "bServoTuning");
            // The tuning grid fills from the device in the background; tag 2 reading 1.25 shows
            // that float 13 has been loaded.
            Assert.True(Ui.Pump(5000, () => (float)Ui.Find<dgv>(window, "dgvTuning").ValueByTag(2) == 1.25f));
            return window;
        }

        /// <summary>
        /// Shows the grid's tab, as a user must before editing it.
        /// </summary>
        static T Show<T>(Form window, string name) where T : Control
        {
            var grid = Ui.Find<T>(window, name);
            // Walks up through the parents and selects every enclosing tab page in its TabControl,
            // so nested tabs are all brought to the front.
            for (Control c = grid; c.Parent != null; c = c.Parent)
                if (c is TabPage)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            Ui.Pump(50);
            return grid;
        }

        static void Edit(dgv grid, int tag, string value)
        {
            // The row is found by its tag, so the test does not depend on row order; First throws
            // if no row has the tag.
            Ui.EditCell(grid, Enumerable.Range(0, grid.Rows.Count).First(r => grid.TagByRow(r) == tag), value);
        }

        [Fact]
        public void EditedGainsAdvancedValuesMotionParametersAndPresetsReachTheDevice()
        {
            var window = OpenTuning();
            // Opening the window and waiting more than a second must not send any grp 6 cmd 6
            // frame.
            Ui.Pump(1200);
            Assert.Equal(0, StandIn.Sent(server, "grp 6 cmd 6"));
            Edit(Show<dgv>(window, "dgvTuning"), 2, "3.5");
            Ui.Pump(300);
            // The edit to tag 2 must go out as exactly one grp 6 cmd 6 frame with these bytes, and
            // must set float 13 of axis 0 to 3.5.
            Assert.Equal(1, StandIn.Sent(server, "grp 6 cmd 6 [0D 00 00 00 60 40]"));
            Assert.Equal(3.5f, server.Device.GetFloat(13, 0));
            // As the checks show, config tag 21 writes float 40, motion row 0 writes float 1, and
            // the first preset row writes float 1027.
            Edit(Show<dgv>(window, "dgvConfig"), 21, "0.25");
            Assert.Equal(0.25f, server.Device.GetFloat(40, 0));
            Ui.EditCell(Show<dgv>(window, "dgvMotionPars"), 0, "5");
            Assert.Equal(5f, server.Device.GetFloat(1, 0));
            // The preset grid is the first control on the first page of tabServoPreset; Show on
            // the tab control brings it to the front before it is edited.
            var preset = (DataGridView)Ui.Find<TabControl>(window, "tabServoPreset").TabPages[0].Controls[0];
            Show<TabControl>(window, "tabServoPreset");
            Ui.EditCell(preset, 0, "7");
            Assert.Equal(7f, server.Device.GetFloat(1027, 0));
        }

        [Fact]
        public void ABiquadShowsEachTypeWritesItsCoefficientsAndKeepsItsEnableBit()
        {
            var window = OpenTuning();
            var biquad = Show<Biquad>(window, "dgvBiquad1");
            Edit(biquad, Biquad.bqType, "Notch");
            // Notch must show five rows, with resonance, width and attenuation in rows 2 to 4;
            // changing the type alone must send no write.
            Assert.True(Ui.Pump(1000, () => biquad.Rows.Count == 5));
            Assert.Equal(new object[] { "Resonance (Hz)", "Width (Hz)", "Attenuation" }, Enumerable.Range(2, 3).Select(r => biquad[0, r].Value));
            Assert.Equal(0, StandIn.Sent(server, "grp 6 cmd 6"));
            Edit(biquad, Biquad.bqType, "Low-Pass");
            Assert.True(Ui.Pump(1000, () => biquad.Rows.Count == 4));
            Edit(biquad, Biquad.bqDamping, "0.7");
            Edit(biquad, Biquad.bqBandwidth, "700");
            // A low-pass at 700 Hz with damping 0.7 must give these five coefficients in floats 17
            // to 21, compared to three decimals.
            float[] expected = { -1.4034f, 0.5460f, 0.0357f, 0.0713f, 0.0357f };
            for (int i = 0; i < 5; i++)
                Assert.Equal(expected[i], server.Device.GetFloat(17 + i, 0), 3);
            StandIn.Sent(server, "");
            // Clicking column 1 of row 0 must set bit 0x1000 of raw 900; clicking row 2 then sends
            // one grp 5 cmd 13 frame and must leave that bit set.
            Ui.ClickCell(biquad, 1, 0);
            Assert.Equal(0x1000u, server.Device.GetRaw(900, 0) & 0x1000);
            Ui.ClickCell(biquad, 1, 2);
            Ui.Pump(1200);
            Assert.Equal(1, StandIn.Sent(server, "grp 5 cmd 13 [00 84 03"));
            Assert.Equal(0x1000u, server.Device.GetRaw(900, 0) & 0x1000);

            // A click into a coefficient that shows fewer digits than it holds, then out, is no edit.
            Edit(biquad, Biquad.bqType, "Native");
            Assert.True(Ui.Pump(1000, () => biquad.Rows.Count == 7));
            StandIn.Sent(server, "");
            foreach (int row in new[] { 3, 4, 6 })
            {
                Ui.ClickCell(biquad, 1, row);
                Ui.ClickCell(biquad, 1, row);
                Ui.ClickCell(biquad, 0, 0);
            }
            Ui.Pump(300);
            Assert.Equal(0, StandIn.Sent(server, "grp 6 cmd 6"));
        }

        [Fact]
        public void TheAxisBoxSwitchesTheAxisAndTheReadoutsFollowMoves()
        {
            var window = OpenTuning();
            // Choosing the second axis must write 1 to float 980.
            Ui.Find<ComboBox>(window, "cbAxis").SelectedIndex = 1;
            Assert.Equal(1f, server.Device.GetFloat(980, 0));

            Ui.Find<TextBox>(window, "txtPos1").Text = "100";
            Ui.Click(window, "buttonMoveTo1");
            Ui.Find<TextBox>(window, "txtPos2_1").Text = "-20";
            Ui.Click(window, "buttonMoveTo2_1");
            // Each position readout shows four decimals once its move completes, 100.0000 and
            // -20.0000 here.
            Assert.True(Ui.Pump(3000, () => Ui.Find<TextBox>(window, "txtFPos").Text == "100.0000" && Ui.Find<TextBox>(window, "txtFPos_1").Text == "-20.0000"));

            // Text that is not a number moves nothing; the 2 key moves to the second position.
            StandIn.Sent(server, "");
            Ui.Find<TextBox>(window, "txtPos1").Text = "x";
            Ui.Click(window, "buttonMoveTo1");
            Ui.Find<TextBox>(window, "txtPos2").Text = "7";
            Ui.Raise(window, "OnKeyDown", new KeyEventArgs(Keys.D2));
            // Exactly one grp 5 cmd 2 frame is expected after the reset: the text x sends nothing,
            // and the 2 key sends the move to 7.
            Assert.Equal(1, StandIn.Sent(server, "grp 5 cmd 2"));
            Assert.True(Ui.Pump(3000, () => Ui.Find<TextBox>(window, "txtFPos").Text == "7.0000"));
        }

        [Fact]
        public void BackAndForthAlternatesUntilStoppedOrUntilTheErrorBit()
        {
            var window = OpenTuning();
            Ui.Find<TextBox>(window, "txtPos1").Text = "1";
            Ui.Find<TextBox>(window, "txtPos2").Text = "2";
            Ui.Find<TextBox>(window, "txtDelay").Text = "20";
            var button = Ui.Find<Button>(window, "buttonBackAndForth");
            // The button is only clicked once it is enabled and the position readout shows text.
            Assert.True(Ui.Pump(3000, () => button.Enabled && Ui.Find<TextBox>(window, "txtFPos").Text != ""));
            Ui.Click(window, "buttonBackAndForth");
            Assert.Equal("Stop", button.Text);
            // Float 9 of axis 0 must reach 2 and then 1, showing the alternation, before the
            // second click stops it.
            Assert.True(Ui.Pump(3000, () => server.Device.GetFloat(9, 0) == 2f));
            Assert.True(Ui.Pump(3000, () => server.Device.GetFloat(9, 0) == 1f));
            Ui.Click(window, "buttonBackAndForth");
            Assert.True(Ui.Pump(3000, () => button.Text != "Stop"));

            Ui.Click(window, "buttonBackAndForth");
            // Setting bit 0x10 of raw 900 while the run is going must also end it, so the button
            // text no longer reads Stop.
            server.Device.SetRaw(900, 0, 0x10);
            Assert.True(Ui.Pump(3000, () => button.Text != "Stop"));
        }

        [Fact]
        public void PositionsDelayAndBiquadTypesAreKept()
        {
            var window = OpenTuning();
            Ui.Find<TextBox>(window, "txtPos1").Text = "12";
            Ui.Find<TextBox>(window, "txtDelay").Text = "300";
            // Closing the window is expected to keep the positions, delay and biquad type, and
            // Flush writes them to XCD2_Config.xml in the working directory.
            Edit(Show<Biquad>(window, "dgvBiquad2"), Biquad.bqType, "Notch");
            Ui.Pump(100);
            window.Close();
            Configuration.Xml.Config.Flush();
            Assert.Contains("<BiquadSelector2>Notch</BiquadSelector2>", File.ReadAllText("XCD2_Config.xml"));

            // A new window must read back the same position, delay and Notch type.
            window = OpenTuning();
            Assert.Equal("12", Ui.Find<TextBox>(window, "txtPos1").Text);
            Assert.Equal("300", Ui.Find<TextBox>(window, "txtDelay").Text);
            Assert.Equal("Notch", Ui.Find<Biquad>(window, "dgvBiquad2").GetBqType());
        }

        [Fact]
        public void ABiquadConvertsItsParametersToCoefficientsAndBack()
        {
            // A Biquad hosted alone on a form, with no device, checks the conversion in both
            // directions.
            var host = new Form();
            var biquad = new Biquad();
            biquad.bqCellValueChanged += delegate { };
            host.Controls.Add(biquad);
            host.Show();
            // After Low-Pass is set, the type must be in row 1 with index 0.
            biquad.SetBqType("Low-Pass");
            Assert.Equal(Biquad.bqType, biquad.TagByRow(1));
            Assert.Equal(0, biquad.IntValueByTag(Biquad.bqType));
            biquad.SetValueByTag(Biquad.bqBandwidth, 700f);
            biquad.SetValueByTag(Biquad.bqDamping, 0.7f);
            float[] coefficients = new float[5];
            // Rounded to four places, the five coefficients must match the values the device test
            // expects for 700 Hz and 0.7.
            biquad.GetBqFactors(ref coefficients, 0, 0.1f);
            Assert.Equal(new[] { -1.4034f, 0.5460f, 0.0357f, 0.0713f, 0.0357f }, coefficients.Select(c => (float)Math.Round(c, 4)));

            // Bandwidth is first changed to 1, so the 700 read back must come from SetBqFactors
            // converting the coefficients; damping must be within 0.001 of 0.7, and enable must be
            // on.
            biquad.SetValueByTag(Biquad.bqBandwidth, 1f);
            biquad.SetBqFactors(coefficients, 0, 0.1f, true);
            Assert.Equal(700f, (float)biquad.ValueByTag(Biquad.bqBandwidth), 0);
            Assert.Equal(0.7f, (float)biquad.ValueByTag(Biquad.bqDamping), 3);
            Assert.True(biquad.GetEnable());
            host.Close();
        }

        [Fact]
        public void OpenLoopSendsCommandsWritesConfigurationAndRefreshes()
        {
            // Float 9 of axis 0 at 4.5 must show in the readout as 4.5000 once the window has
            // loaded and drawn its light image.
            server.Device.SetFloat(9, 0, 4.5f);
            var window = Ui.Open<FormOpenLoop>(main, "bOpenLoop");
            var grid = Ui.Find<dgv>(window, "dgvConfig");
            Assert.True(Ui.Pump(5000, () => Ui.Find<TextBox>(window, "txtFPos").Text == "4.5000" && Ui.Find<PictureBox>(window, "pictureBoxNL").Image != null));

            var slider = Ui.Find<TrackBar>(window, "TrackBarOLC");
            // Setting the slider to 375 and raising OnScroll must send 37.5 as the open loop
            // command and set bit 0x100 of raw 900.
            slider.Value = 375;
            Ui.Raise(slider, "OnScroll", EventArgs.Empty);
            Assert.Equal(37.5f, server.Device.OpenLoopCommand[0]);
            Assert.Equal(0x100u, server.Device.GetRaw(900, 0) & 0x100);
            // Typing -12 must send -12, and the zero button must then send 0.
            Ui.Type(Ui.Find<TextBox>(window, "TextBoxOLC"), "-12");
            Assert.Equal(-12f, server.Device.OpenLoopCommand[0]);
            Ui.Click(window, "ButtonZeroOLC");
            Assert.Equal(0f, server.Device.OpenLoopCommand[0]);

            Show<dgv>(window, "dgvConfig");
            // Clicking row 0 must set bit 0x80000 of raw 900; clicking row 3 sets bit 0 of raw
            // 910, and a second click on it followed by leaving the cell clears that bit.
            Ui.ClickCell(grid, 1, 0);
            Assert.Equal(0x80000u, server.Device.GetRaw(900, 0) & 0x80000);
            Ui.ClickCell(grid, 1, 3);
            Assert.Equal(1u, server.Device.GetRaw(910, 0) & 1);
            Ui.ClickCell(grid, 1, 3);
            Ui.ClickCell(grid, 0, 5);
            Assert.Equal(0u, server.Device.GetRaw(910, 0) & 1);
            // Editing row 9 to 2.5 must send one grp 6 cmd 6 frame and set float 53.
            StandIn.Sent(server, "");
            Ui.EditCell(grid, 9, "2.5");
            Assert.Equal(1, StandIn.Sent(server, "grp 6 cmd 6"));
            Assert.Equal(2.5f, server.Device.GetFloat(53, 0));

            // Reads pixel (6, 6) of a light's image so the NL and PL lights can be compared.
            Func<string, System.Drawing.Color> light = name => ((System.Drawing.Bitmap)Ui.Find<PictureBox>(window, name).Image).GetPixel(6, 6);
            // Setting raw 904 of axis 0 to 1 must make the two lights differ within 3 seconds.
            server.Device.SetRaw(904, 0, 1);
            Assert.True(Ui.Pump(3000, () => light("pictureBoxNL") != light("pictureBoxPL")));

            // The axis box here must also write the selected index, 1, to float 980.
            Ui.Find<ComboBox>(window, "cbAxis").SelectedIndex = 1;
            Assert.Equal(1f, server.Device.GetFloat(980, 0));
        }
    }
}
