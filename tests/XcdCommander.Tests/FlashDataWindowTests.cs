using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class FlashDataWindowTests : IDisposable
    {
        readonly DeviceStandin.Server server;
        readonly Form1 main;
        /// <summary>
        /// A fresh temp folder for the files each test writes.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        FormInitData window;

        public FlashDataWindowTests()
        {
            // Float 13 on axes 0 and 1 is what the grid shows as KP, as the KP checks below
            // confirm.
            server = StandIn.Start(d => { d.SetFloat(13, 0, 2.5f); d.SetFloat(13, 1, 3.5f); });
            main = Ui.Connect(server);
        }

        public void Dispose()
        {
            Ui.Close(main, server);
        }

        void Open()
        {
            window = Ui.Open<FormInitData>(main, "bFlashData");
            // Opening reads the device in the background; the window's ControlBox coming back,
            // within 30 seconds, is the signal that loading has finished.
            Assert.True(Ui.Pump(30000, () => window.ControlBox));
        }

        DataTable Table(string grid)
        {
            return (DataTable)Ui.Find<DataGridView>(window, grid).DataSource;
        }

        object Cell(string name, int column)
        {
            // Rows are found by the name in column 0; as the checks use them, columns 2 and 4 show
            // RAM for axes 0 and 1, and columns 1 and 3 show what flash holds for them.
            return Table("dgvFlashVars").Rows.Cast<DataRow>().Single(r => (string)r[0] == name)[column];
        }

        string File(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            // With no lines given, only the path is built, for a file the code under test will
            // write.
            if (lines.Length > 0)
                System.IO.File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// An encoder compensation record of the points (X, error) as flash holds it.
        /// </summary>
        public static byte[] EncoderRecord(params float[] points)
        {
            // Each float becomes its four BitConverter bytes, so four points make 32 bytes, which
            // EncodeRecord then wraps with 41811.
            return FlashData.EncodeRecord(points.SelectMany(BitConverter.GetBytes).ToArray(), 41811);
        }

        [Fact]
        public void OpeningAndUpdateReadTheRamValuesOfEachAxisAndWhatFlashHolds()
        {
            // Four points, with X at 0, 10.5, 20 and 30, are placed at the start of flash area 0.
            EncoderRecord(0, 0.1f, 10.5f, -0.2f, 20, 0.3f, 30, 0).CopyTo(server.Device.Flash(0), 0);
            // A program whose byte 16 holds its size, 48, and byte 8 another word.
            byte[] program = new byte[48];
            program[16] = 48;
            program[8] = 0x77; program[9] = 0x07;
            // The program record goes into flash area 1, wrapped with 43601.
            FlashData.EncodeRecord(program, 43601).CopyTo(server.Device.Flash(1), 0);
            // With raw 902 of axis 0 set to 3, the grid is expected to show Disable for Negative
            // Limit Switch.
            server.Device.SetRaw(902, 0, 3);
            Open();
            Assert.Equal("Disable", Cell("Negative Limit Switch", 2));
            Assert.Equal(2.5f, Cell("KP", 2));
            Assert.Equal(3.5f, Cell("KP", 4));
            // The flash column for KP on axis 0 is expected to be NaN before anything has been
            // saved to flash.
            Assert.Equal(float.NaN, Cell("KP", 1));
            Assert.Equal(48u, Table("dgvProgram").Rows[0][1]);

            Ui.Click(window, "bUpdate");
            Assert.True(Ui.Pump(30000, () => window.ControlBox));
            var grid = Ui.Find<DataGridView>(window, "dgvErrors");
            // Update reads the encoder record back; the X column of the error grid must list the
            // four points in order, not counting the new-row placeholder.
            Assert.Equal(new object[] { 0f, 10.5f, 20f, 30f }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[1].Value));

            // The only check here is that Update still finishes within the wait.
            Array.Clear(server.Device.Flash(0), 0, 8); // a record of length 0
            Ui.Click(window, "bUpdate");
            Assert.True(Ui.Pump(30000, () => window.ControlBox));
        }

        [Fact]
        public void SavingRamToFlashShowsTheSavedValuesAndARefusalIsReported()
        {
            Open();
            // Saving RAM to flash must show no messages, and afterwards the flash columns must
            // hold the RAM values 2.5 and 3.5.
            Assert.Empty(Ui.Answer(() => Ui.Click(window, "buttonDownload")));
            Assert.Equal(2.5f, Cell("KP", 1));
            Assert.Equal(3.5f, Cell("KP", 3));

            // After the device address is set to 0x10, a second save must be reported with a
            // message starting Request rejected.
            server.Device.Address = 0x10;
            Assert.Contains(Ui.Answer(() => Ui.Click(window, "buttonDownload")), m => m.StartsWith("Request rejected."));
        }

        [Fact]
        public void RestoringBringsRamBackToTheSavedValues()
        {
            Open();
            Ui.Answer(() => Ui.Click(window, "buttonDownload"));
            // RAM KP is changed to 9 after the save; restoring must bring back 2.5, and the only
            // message allowed is the one starting You are about.
            server.Device.SetFloat(13, 0, 9f);
            Assert.Empty(Ui.Answer(() => Ui.Click(window, "buttonUpload")).Where(m => !m.StartsWith("You are about")));
            Assert.Equal(2.5f, server.Device.GetFloat(13, 0));
            Assert.Equal(2.5f, Cell("KP", 2));
            Assert.Equal(2.5f, Cell("KP", 1));
        }

        [Fact]
        public void FlashGoesToAnS19FileThatComesBackIntoFlash()
        {
            Open();
            Ui.Answer(() => Ui.Click(window, "buttonDownload"));
            // A copy of flash area 0 after the save, compared against flash after the S19 import.
            byte[] saved = server.Device.Flash(0).ToArray();
            Ui.Answer(() => Ui.Click(window, "buttonSave"), File("flash.s19"));
            // The written S19 file must begin with an S0 header record.
            Assert.StartsWith("S005", System.IO.File.ReadAllText(File("flash.s19")));

            // Saving 6 overwrites the flash value; reading the S19 file back must show one
            // message, put 2.5 back in flash, and return the first 64 bytes of flash to the saved
            // copy.
            server.Device.SetFloat(13, 0, 6f);
            Ui.Answer(() => Ui.Click(window, "buttonDownload"));
            Assert.Equal(6f, Cell("KP", 1));
            Assert.Single(Ui.Answer(() => Ui.Click(window, "buttonRead"), File("flash.s19")));
            Assert.Equal(2.5f, Cell("KP", 1));
            Assert.Equal(saved.Take(64), server.Device.Flash(0).Take(64));

            // A header line followed by a malformed S2 line must be reported as Wrong file format.
            var messages = Ui.Answer(() => Ui.Click(window, "buttonRead"), File("bad.s19", "S005000000FA", "S2xx"));
            Assert.Contains(messages, m => m.StartsWith("Wrong file format"));
        }

        [Fact]
        public void RamGoesToATextFileWithASectionPerAxis()
        {
            Open();
            // The RAM dump must start with the configuration section and contain a section per
            // axis, with axis 1 after axis 0; axis 1's KP line must end with the id in parentheses
            // and the value 3.5.
            Ui.Answer(() => Ui.Click(window, "bRamToFile"), File("ram.txt"));
            string[] lines = System.IO.File.ReadAllLines(File("ram.txt"));
            Assert.Equal("[Configuration section]", lines[0]);
            int axis1 = Array.IndexOf(lines, "[Variables section for axis 1]");
            Assert.True(axis1 > Array.IndexOf(lines, "[Variables section for axis 0]"));
            Assert.Contains(lines.Skip(axis1), l => l.StartsWith("KP ") && l.EndsWith("(000013) = 3.5"));
        }

        [Fact]
        public void TheEncoderTableTakesTypedPointsImportsExportsClearsAndKeepsItsRowsAfterABadImport()
        {
            Open();
            // Tab index 3 is selected so the error grid can be edited.
            Ui.Find<TabControl>(window, "tabControl1").SelectedIndex = 3;
            var grid = Ui.Find<DataGridView>(window, "dgvErrors");
            foreach (string[] point in new[] { new[] { "0", "0.01" }, new[] { "10", "0.02" }, new[] { "20", "-0.01" } })
            {
                // Each point goes into the new row, with the error value given for column 2.
                int row = grid.NewRowIndex;
                Ui.EditCell(grid, row, point[0]);
                Ui.EditCell(grid, row, point[1], 2);
            }
            Ui.Answer(() => Ui.Click(window, "buttonErrExport"), File("typed.txt"));
            // Export must write a comment header, then one tab-separated line per point, keeping
            // typed text such as 0.01 as typed.
            Assert.Equal(new[] { "## Encoder error table", "0\t0.01", "10\t0.02", "20\t-0.01" }, System.IO.File.ReadAllLines(File("typed.txt")));

            // Import reads space-separated pairs after a line starting with ##, and the grid must
            // then hold X values 0, 10, 20 and 30.
            Ui.Answer(() => Ui.Click(window, "buttonErrImport"), File("enc.txt", "## table", "0 0.1", "10 -0.2", "20 0.3", "30 0"));
            Assert.Equal(new object[] { 0f, 10f, 20f, 30f }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[1].Value));
            Ui.Answer(() => Ui.Click(window, "buttonErrExport"), File("out.txt"));
            Assert.Equal(new[] { "## Encoder error table", "0\t0.1", "10\t-0.2", "20\t0.3", "30\t0" }, System.IO.File.ReadAllLines(File("out.txt")));

            // A line with three numbers is a format error and must leave the four imported rows in
            // place.
            var messages = Ui.Answer(() => Ui.Click(window, "buttonErrImport"), File("bad.txt", "0 0.1 5"));
            Assert.Contains("Wrong file format", messages);
            Assert.Equal(4, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            // A value typed into the new row must land in column 1 of a fifth table row as the
            // float 60.
            Ui.EditCell(grid, grid.NewRowIndex, "60");
            Assert.Equal(60f, ((DataTable)grid.DataSource).Rows[4][1]);
            Ui.EditCell(grid, 1, "0.5", 2);
            Ui.Answer(() => Ui.Click(window, "buttonErrExport"), File("out.txt"));
            Assert.Equal("10\t0.5", System.IO.File.ReadAllLines(File("out.txt"))[2]);

            // Clear must empty the table.
            Ui.Click(window, "buttonClear");
            Assert.Empty(((DataTable)grid.DataSource).Rows);
        }
    }

    public class FlashDataWindowOnAnXcdDeviceTests : IDisposable
    {
        readonly DeviceStandin.Server server = StandIn.Start(d => d.Family = 0);
        readonly Form1 main;

        public FlashDataWindowOnAnXcdDeviceTests()
        {
            main = Ui.Connect(server);
        }

        public void Dispose()
        {
            Ui.Close(main, server);
        }

        [Fact]
        public void SavingFromRamWritesAxis0sRamValuesKeepsTheEncoderTableAndProgramAndABadEncoderTableErasesNothing()
        {
            server.Device.SetFloat(13, 0, 2.5f);
            // Raw 900 differs between axes 0 and 1, so the values read after reopening show which
            // axis the save took them from.
            server.Device.SetRaw(900, 0, 0x00010000);
            server.Device.SetRaw(900, 1, 0x00080000);
            byte[] encoder = FlashDataWindowTests.EncoderRecord(0, 0.1f, 10, 0.2f);
            byte[] program = new byte[50];
            program[16] = 50;
            program = FlashData.EncodeRecord(program, 43601);
            // The encoder record and the program record are placed back to back at the start of
            // flash area 0.
            encoder.Concat(program).ToArray().CopyTo(server.Device.Flash(0), 0);
            var window = Ui.Open<FormInitData>(main, "bFlashData");
            Assert.True(Ui.Pump(30000, () => window.ControlBox));
            Assert.Empty(Ui.Answer(() => Ui.Click(window, "buttonDownload")));
            byte[] saved = server.Device.Flash(0).ToArray();
            // After the save, the encoder record must still appear unchanged at one of the first
            // 256 offsets, and the program bytes must appear somewhere in flash.
            Assert.Contains(Enumerable.Range(0, 256), i => saved.Skip(i).Take(encoder.Length).SequenceEqual(encoder));
            Assert.Contains(BitConverter.ToString(program), BitConverter.ToString(saved));
            // RAM is changed to 7 before the window reopens, so the 2.5 read in column 1 must come
            // from flash.
            server.Device.SetFloat(13, 0, 7f);
            window.Close();
            window = Ui.Open<FormInitData>(main, "bFlashData");
            Assert.True(Ui.Pump(30000, () => window.ControlBox));
            var rows = ((System.Data.DataTable)Ui.Find<DataGridView>(window, "dgvFlashVars").DataSource).Rows.Cast<System.Data.DataRow>();
            Assert.Equal(new object[] { 2.5f, "Normal", false }, new[] { "KP", "Drive Mode", "Inverse Drive Output" }.Select(n => rows.Single(r => (string)r[0] == n)[1]));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // The X values 0, 5, 3 do not rise, so the save must be refused with the ascending
            // points message and flash must match the saved copy byte for byte.
            System.IO.File.WriteAllLines(file, new[] { "0 0", "5 0", "3 0" });
            Ui.Find<TabControl>(window, "tabControl1").SelectedIndex = 3;
            Ui.Answer(() => Ui.Click(window, "buttonErrImport"), file);
            var messages = Ui.Answer(() => Ui.Click(window, "buttonDownload"));
            Assert.Contains("Encoder compensation values should follow in strictly ascending points", messages);
            Assert.Equal(saved, server.Device.Flash(0));
        }
    }
}
