using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XCD2_NanoCommander;
using XCD2_NanoCommander.Forms;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    public class DynamicCommandsTests : IDisposable
    {
        readonly DeviceStandin.Server server = StandIn.Start();
        readonly Form1 main;
        readonly FormDynamicControlsEditor editor;
        /// <summary>
        /// Each test instance gets its own file name, so each test writes its own command list.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ndb");

        public DynamicCommandsTests()
        {
            main = Ui.Connect(server);
            var control = Ui.Open<FormXcd2Control>(main, "bControl");
            Ui.Click(control, "bDynamicComm");
            // The editor opens after the click, so messages are pumped before it is looked up;
            // Single fails if no editor, or more than one, is open.
            Ui.Pump(100);
            editor = Application.OpenForms.OfType<FormDynamicControlsEditor>().Single();
        }

        public void Dispose()
        {
            Ui.Close(main, server);
        }

        /// <summary>
        /// Defines a command in the editor and generates its panel; types are the indexes of
        /// UINT_8, UINT_16, UINT_32 and Float.
        /// </summary>
        void Define(string name, int group, int command, int[] outTypes, int[] inTypes)
        {
            Ui.Find<TextBox>(editor, "tbName").Text = name;
            Ui.Find<NumericUpDown>(editor, "nudGroup").Value = group;
            Ui.Find<NumericUpDown>(editor, "nudCmd").Value = command;
            // The counts are set before the combo boxes are touched, because the loops below index
            // into fpVarsOut and fpVarsIn and need that many selectors to exist.
            Ui.Find<NumericUpDown>(editor, "nudVarsOut").Value = outTypes.Length;
            Ui.Find<NumericUpDown>(editor, "nudVarsIn").Value = inTypes.Length;
            for (int i = 0; i < outTypes.Length; i++)
                ((ComboBox)Ui.Find<FlowLayoutPanel>(editor, "fpVarsOut").Controls[i]).SelectedIndex = outTypes[i];
            for (int i = 0; i < inTypes.Length; i++)
                ((ComboBox)Ui.Find<FlowLayoutPanel>(editor, "fpVarsIn").Controls[i]).SelectedIndex = inTypes[i];
            Ui.Click(editor, "bGenerate");
        }

        /// <summary>
        /// Each generated command is one child of the panel, and index picks it in the order the
        /// commands were defined; that child holds exactly one button.
        /// </summary>
        static Button CommandButton(Control panel, int index)
        {
            return panel.Controls[index].Controls.OfType<Button>().Single();
        }

        static NumericUpDown[] Fields(Control panel, int index, int row)
        {
            // As the tests use them, row 0 holds the output fields a command sends, and row 1
            // holds the input fields that show the reply.
            var right = panel.Controls[index].Controls.OfType<TableLayoutPanel>().Single();
            return right.GetControlFromPosition(0, row).Controls.OfType<NumericUpDown>().ToArray();
        }

        [Fact]
        public void AGeneratedCommandSendsItsFieldsAndShowsTheReply()
        {
            var panel = Ui.Find<FlowLayoutPanel>(editor, "fpTest");
            // Axes has no outputs and one UINT_8 input; after a click, its reply field must read 2
            // and turn green.
            Define("Axes", 1, 23, new int[0], new[] { 0 });
            CommandButton(panel, 0).PerformClick();
            Assert.Equal(2, Fields(panel, 0, 1)[0].Value);
            Assert.Equal(Color.Green, Fields(panel, 0, 1)[0].BackColor);

            var types = Ui.Find<FlowLayoutPanel>(editor, "fpVarsOut");
            // Growing to three selectors, picking two types, then shrinking back to two must keep
            // the first two choices, 1 and 3.
            Ui.Find<NumericUpDown>(editor, "nudVarsOut").Value = 3;
            ((ComboBox)types.Controls[0]).SelectedIndex = 1;
            ((ComboBox)types.Controls[1]).SelectedIndex = 3;
            Ui.Find<NumericUpDown>(editor, "nudVarsOut").Value = 2;
            Assert.Equal(new[] { 1, 3 }, types.Controls.Cast<ComboBox>().Select(c => c.SelectedIndex));
            // Assign sends a UINT_16 and a Float, and expects a UINT_8 and a UINT_32 back;
            // entering 40 and 2.5 must make GetFloat(40, 0) read 2.5.
            Define("Assign", 6, 6, new[] { 1, 3 }, new[] { 0, 2 });
            var outs = Fields(panel, 1, 0);
            outs[0].Value = 40;
            outs[1].Value = 2.5m;
            CommandButton(panel, 1).PerformClick();
            Assert.Equal(2.5f, server.Device.GetFloat(40, 0));
            var ins = Fields(panel, 1, 1);
            Assert.Equal(1, ins[0].Value);
            Assert.Equal(Color.Green, ins[0].BackColor);
            // Only the first input is expected green; the second must show red.
            Assert.Equal(Color.Red, ins[1].BackColor);

            Define("Read", 6, 4, new[] { 1 }, new[] { 3 });
            // With 3e9 stored in float 40, the Float reply field of Read must turn red.
            server.Device.SetFloat(40, 0, 3e9f);
            Fields(panel, 2, 0)[0].Value = 40;
            CommandButton(panel, 2).PerformClick();
            Assert.Equal(Color.Red, Fields(panel, 2, 1)[0].BackColor);

            // Clicking command 99 in group 4 must leave its single input red.
            Define("Nothing", 4, 99, new int[0], new[] { 0 });
            CommandButton(panel, 3).PerformClick();
            Assert.Equal(Color.Red, Fields(panel, 3, 1)[0].BackColor);

            // Clear must remove every generated command panel.
            Ui.Click(editor, "bClear");
            Assert.Empty(panel.Controls);
        }

        [Fact]
        public void CommandsAreSavedMergedAndLoadedWithWorkingButtons()
        {
            // Answers a FormButtonsSelector by ticking every entry in its first list.
            Action<Form> checkAll = dialog =>
            {
                var selector = (FormButtonsSelector)dialog;
                for (int i = 0; i < selector.checkedListBox1.Items.Count; i++)
                    selector.checkedListBox1.SetItemChecked(i, true);
            };
            Define("Axes", 1, 23, new int[0], new[] { 0 });
            Define("Gyro", 1, 8, new int[0], new[] { 0 });
            // Both commands are ticked when the save dialog is answered, so Gyro must appear in
            // the written file.
            Ui.Answer(() => Ui.Click(editor, "bSave"), checkAll, file);
            Assert.Contains("<Name>Gyro</Name>", File.ReadAllText(file));

            Ui.Click(editor, "bClear");
            Define("Version", 1, 10, new int[0], new[] { 2 });
            string title = null;
            // Append must show the selector with its button titled Merge; unticking entry 1 of the
            // second list and ticking the last entry of the first list must leave Axes and Version
            // in the file, but not Gyro.
            Ui.Answer(() => Ui.Click(editor, "bAppend"), dialog =>
            {
                var selector = (FormButtonsSelector)dialog;
                title = selector.bSave.Text;
                selector.checkedListBox2.SetItemChecked(1, false);
                selector.checkedListBox1.SetItemChecked(selector.checkedListBox1.Items.Count - 1, true);
            }, file);
            Assert.Equal("Merge", title);
            string saved = File.ReadAllText(file);
            Assert.Contains("<Name>Axes</Name>", saved);
            Assert.Contains("<Name>Version</Name>", saved);
            Assert.DoesNotContain("<Name>Gyro</Name>", saved);

            // Loading must open a FormDynamicControls with the two saved commands, and its first
            // button must still get the reply 2 from the device.
            Ui.Answer(() => Ui.Click(editor, "bLoad"), file);
            var loaded = Application.OpenForms.OfType<FormDynamicControls>().Single();
            var panel = loaded.fpTest;
            Assert.Equal(2, panel.Controls.Count);
            CommandButton(panel, 0).PerformClick();
            Assert.Equal(2, Fields(panel, 0, 1)[0].Value);

            // A file with no command list must produce exactly one message and must not open a
            // second FormDynamicControls window.
            File.WriteAllText(file, "no command list");
            Assert.Single(Ui.Answer(() => Ui.Click(editor, "bLoad"), file));
            Assert.Single(Application.OpenForms.OfType<FormDynamicControls>());
        }
    }
}
