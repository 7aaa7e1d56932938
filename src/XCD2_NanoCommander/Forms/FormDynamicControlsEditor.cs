/*
 * Lets a user define a device command (name, group byte, command byte, and the number and types of
 * values sent and received), build a test panel for it, run it, and save, merge or load command
 * lists as XML. Count spinners fill the selector panels with type combo boxes; Generate turns the
 * selections into VarType lists, and CreateCommandPanel builds a button with editable out-boxes
 * and read-only in-boxes. Each box's type is stored only in its NumericUpDown.Maximum, so
 * CreateNumericBox, GetTypeByValue and the click handler's switches must use the same four maxima.
 * DynamicButtons keeps generated commands in the order the save dialog lists them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace XCD2_NanoCommander.Forms
{
    public partial class FormDynamicControlsEditor : Form
    {
        /// <summary>
        /// The order must match the combo box items "UINT_8", "UINT_16", "UINT_32", "Float",
        /// because SelectedIndex is cast straight to this enum.
        /// </summary>
        public enum VarType { vtUInt8, vtUInt16, vtUInt32, vtFloat }

        /// <summary>
        /// Commands made with Generate, in creation order; the save and merge dialog maps
        /// checkedListBox1 index i back to entry i here.
        /// </summary>
        List<DynamicButton> DynamicButtons = new List<DynamicButton>();

        /// <summary>
        /// One command definition: its group and command bytes and type lists are written to XML,
        /// while the live box collections exist only for panels built in this session.
        /// </summary>
        public class DynamicButton
        {
            /// <summary>
            /// Serialized under the element names GroupId and CommandId rather than the field
            /// names.
            /// </summary>
            [XmlElement("GroupId")]
            public byte Group;
            [XmlElement("CommandId")]
            public byte Cmd;
            public string Name;
            /// <summary>
            /// Null for a freshly generated command until PrepForSerialization runs or XML
            /// deserialization fills them; ToString reads their Count, so it needs them set.
            /// </summary>
            public List<VarType> VarsTypeIn, VarsTypeOut;

            /// <summary>
            /// Live controls cannot go into XML, so only the type lists above are persisted.
            /// </summary>
            [XmlIgnore]
            public Control.ControlCollection VarsIn, VarsOut;

            /// <summary>
            /// XmlSerializer needs a parameterless constructor to rebuild instances when loading.
            /// </summary>
            public DynamicButton()
            {

            }

            public DynamicButton(string name, byte group, byte cmd, Control.ControlCollection varsIn, Control.ControlCollection varsOut)
            {
                Name = name;
                Group = group;
                Cmd = cmd;
                VarsIn = varsIn;
                VarsOut = varsOut;
            }

            /// <summary>
            /// Maps a box's Maximum back to its type; any value outside the four known maxima falls
            /// back to vtUInt8.
            /// </summary>
            public static VarType GetTypeByValue(uint value)
            {
                switch (value)
                {
                    case 0xFF:
                        return VarType.vtUInt8;
                    case 0xFFFF:
                        return VarType.vtUInt16;
                    case 0xFFFFFFFF:
                        return VarType.vtUInt32;
                    case 0x7F7FFFFF:
                        return VarType.vtFloat;
                }

                return VarType.vtUInt8;
            }

            /// <summary>
            /// Must run before ToString or serialization on a generated command, since only the
            /// live collections are set at that point.
            /// </summary>
            public void PrepForSerialization()
            {
                VarsTypeIn = ConvertToTypeList(VarsIn);
                VarsTypeOut = ConvertToTypeList(VarsOut);
            }

            /// <summary>
            /// NumericUpDown types are read from Maximum and ComboBox types from SelectedIndex;
            /// controls of any other kind add nothing, so the list can be shorter than the
            /// collection.
            /// </summary>
            public static List<VarType> ConvertToTypeList(Control.ControlCollection src)
            {
                var arr = new List<VarType>();

                for (var i = 0; i < src.Count; i++)
                {
                    if (src[i] is NumericUpDown)
                        arr.Add(GetTypeByValue((uint)((NumericUpDown)src[i]).Maximum));
                    if (src[i] is ComboBox)
                        arr.Add((VarType)((ComboBox)src[i]).SelectedIndex);
                }

                return arr;
            }

            public override string ToString()
            {
                return string.Format("{0} ({1}, {2}) - {3}/{4}", Name, Group, Cmd, VarsTypeIn.Count, VarsTypeOut.Count);
            }
        }
        /// <summary>
        /// Calling both handlers builds the selectors for the starting counts: one in-selector
        /// (nudVarsIn starts at its minimum of 1) and no out-selectors.
        /// </summary>
        public FormDynamicControlsEditor()
        {
            InitializeComponent();
            nudVarsIn_ValueChanged(this, null);
            nudVarsOut_ValueChanged(this, null);
        }

        private void nudVarsIn_ValueChanged(object sender, EventArgs e) { PopulateVarTypes(fpVarsIn, (byte)nudVarsIn.Value); }
        private void nudVarsOut_ValueChanged(object sender, EventArgs e) { PopulateVarTypes(fpVarsOut, (byte)nudVarsOut.Value); }

        private void PopulateVarTypes(FlowLayoutPanel panel, byte count)
        {
            // New selectors go at the end, and removal takes them from the end, so when the count
            // shrinks the first selectors keep their types.
            if (panel.Controls.Count < count)
                while (panel.Controls.Count < count)
                {
                    var cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    cb.Items.Add("UINT_8");
                    cb.Items.Add("UINT_16");
                    cb.Items.Add("UINT_32");
                    cb.Items.Add("Float");
                    cb.SelectedIndex = 0;
                    cb.Width = 75;
                    panel.Controls.Add(cb);
                }
            else
                while (panel.Controls.Count != count)
                    panel.Controls.RemoveAt(panel.Controls.Count - 1);
        }

        /// <summary>
        /// The panel's types are copied from the selectors now, so later changes in Phase B do not
        /// alter already generated panels.
        /// </summary>
        private void bGenerate_Click(object sender, EventArgs e)
        {
            DynamicButton db = CreateCommandPanel(tbName.Text, (byte)nudGroup.Value, (byte)nudCmd.Value, fpTest, DynamicButton.ConvertToTypeList(fpVarsIn.Controls), DynamicButton.ConvertToTypeList(fpVarsOut.Controls));
            DynamicButtons.Add(db);
        }

        /// <summary>
        /// Packs the out-box values into a payload, sends it through the shared controller, and
        /// fills the in-boxes from the reply.
        /// </summary>
        private void EventCommandClick(object sender, EventArgs e)
        {
            var tag = (DynamicButton)((Button)sender).Tag;

            List<byte> dataToSend = new List<byte>();

            for (var i = 0; i < tag.VarsOut.Count; i++)
            {
                var nud = (NumericUpDown)tag.VarsOut[i];
                // Each value is appended at its natural width in the machine's byte order from
                // BitConverter, e.g. a UINT_8 of 5 then a UINT_16 of 258 gives 05 02 01 on a
                // little-endian host.
                switch ((uint)nud.Maximum)
                {
                    case 0xFF:
                        dataToSend.Add(Convert.ToByte(nud.Value));
                        break;
                    case 0xFFFF:
                        dataToSend.AddRange(BitConverter.GetBytes((UInt16)nud.Value));
                        break;
                    case 0xFFFFFFFF:
                        dataToSend.AddRange(BitConverter.GetBytes((UInt32)nud.Value));
                        break;
                    case 0x7F7FFFFF:
                        dataToSend.AddRange(BitConverter.GetBytes((float)nud.Value));
                        break;
                }
            }

            var result = XCD_NanoCommander.Form1.Xcd2Controller.SendCommand(tag.Group, tag.Cmd, dataToSend)?.ToArray();

            // A null reply or one under three bytes marks every in-box red and zero.
            var invalidPacked = result == null || result.Length < 3; //if the response is smaller than 3 something is really wrong...

            // Reply values start at offset 3; for types UINT_8 then UINT_16 the first is read from
            // byte 3 and the second from bytes 4 and 5.
            int j = 3;
            for (var i = 0; i < tag.VarsIn.Count; i++)
            {
                var nud = (NumericUpDown)tag.VarsIn[i];
                if (invalidPacked)
                {
                    nud.Value = 0;
                    nud.BackColor = Color.Red;
                    continue;
                }
                nud.BackColor = Color.Green;
                nud.Value = 0;
                switch ((uint)nud.Maximum)
                {
                    case 0xFF:
                        // Each check confirms the last byte of the value lies inside the reply; a
                        // too-short reply turns only the boxes past its end red.
                        if (j < result.Length)
                            nud.Value = result[j];
                        else
                            nud.BackColor = Color.Red;
                        // The offset advances even when a value is missing, so every later box is
                        // read at its fixed position and also fails.
                        j += 1;
                        break;
                    case 0xFFFF:
                        if ((j + 1) < result.Length)
                            nud.Value = BitConverter.ToUInt16(result, j);
                        else
                            nud.BackColor = Color.Red;
                        j += 2;
                        break;
                    case 0xFFFFFFFF:
                        if ((j + 3) < result.Length)
                            nud.Value = BitConverter.ToUInt32(result, j);
                        else
                            nud.BackColor = Color.Red;
                        j += 4;
                        break;
                    case 0x7F7FFFFF:
                        // NaN, infinity and values past the box's range can't be shown either.
                        float single;
                        if ((j + 3) < result.Length && (single = BitConverter.ToSingle(result, j)) >= (double)nud.Minimum
                                                    && single <= (double)nud.Maximum)
                            nud.Value = (decimal)single;
                        else
                            nud.BackColor = Color.Red;
                        j += 4;
                        break;
                }
            }
        }

        /// <summary>
        /// The DynamicButton built here is discarded, so loaded commands are not added to
        /// DynamicButtons and are not offered when saving.
        /// </summary>
        private void PopulateCommand(ref DynamicButton db, FlowLayoutPanel Target)
        {
            CreateCommandPanel(db.Name, db.Group, db.Cmd, Target, db.VarsTypeIn, db.VarsTypeOut);
        }

        /// <summary>
        /// Builds a fixed-height row: a 100-pixel button on the left, and on the right the
        /// out-boxes on top with the read-only in-boxes below.
        /// </summary>
        private DynamicButton CreateCommandPanel(string Name, byte Group, byte Cmd, FlowLayoutPanel Target, List<VarType> fpVarsIn, List<VarType> fpVarsOut)
        {
            var tl = new TableLayoutPanel();
            tl.ColumnCount = 2;
            tl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            tl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tl.RowCount = 1;
            tl.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tl.Height = 80;
            // The 30-pixel margin matches fpTest_Resize, which keeps every row this much narrower
            // than the panel.
            tl.Width = Target.Width - 30;
            tl.CellBorderStyle = TableLayoutPanelCellBorderStyle.OutsetDouble;
            Target.Controls.Add(tl);

            var b = new Button();
            b.Text = string.Format("{0}\nG{1} - C{2}", Name, Group, Cmd);
            b.Click += EventCommandClick;
            b.Dock = DockStyle.Fill;

            tl.Controls.Add(b, 0, 0);

            var tlRight = new TableLayoutPanel();
            tlRight.ColumnCount = 1;
            tlRight.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlRight.RowCount = 2;
            tlRight.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            tlRight.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            tlRight.Dock = DockStyle.Fill;

            tl.Controls.Add(tlRight, 1, 0);

            var flOut = new FlowLayoutPanel();
            flOut.FlowDirection = FlowDirection.LeftToRight;
            flOut.Dock = DockStyle.Fill;

            var flIn = new FlowLayoutPanel();
            flIn.FlowDirection = FlowDirection.LeftToRight;
            flIn.Dock = DockStyle.Fill;

            tlRight.Controls.Add(flOut, 0, 0);
            tlRight.Controls.Add(flIn, 0, 1);

            // The DynamicButton holds the flow panels' live ControlCollections, so the click
            // handler reads and writes the boxes currently shown.
            var db = new DynamicButton(Name, Group, Cmd, flIn.Controls, flOut.Controls);
            // EventCommandClick finds its command through this Tag.
            b.Tag = db;

            // In-boxes are read-only because their values come only from the device reply.
            PopulateNumericBoxes(fpVarsIn, flIn, toolTip, true);
            PopulateNumericBoxes(fpVarsOut, flOut, toolTip);

            return db;
        }

        static void PopulateNumericBoxes(List<VarType> sourceTypes, FlowLayoutPanel destBoxes, ToolTip tt, bool readOnly = false)
        {
            for (var i = 0; i < sourceTypes.Count; i++)
            {
                var nud = CreateNumericBox(sourceTypes[i], readOnly);
                // The tooltip shows the enum name, e.g. "vtUInt16", since the boxes carry no
                // label.
                tt.SetToolTip(nud, sourceTypes[i].ToString());
                destBoxes.Controls.Add(nud);
            }
        }

        static NumericUpDown CreateNumericBox(ComboBox sourceTypes, bool readOnly) { return CreateNumericBox((VarType)sourceTypes.SelectedIndex, readOnly); }
        /// <summary>
        /// The Maximum set here is the only record of the box's type; a float box allows three
        /// decimals and a symmetric range.
        /// </summary>
        static NumericUpDown CreateNumericBox(VarType sourceType, bool readOnly)
        {
            var nud = new NumericUpDown();

            switch (sourceType)
            {
                case VarType.vtUInt8:
                    nud.Maximum = 0xFF;
                    break;
                case VarType.vtUInt16:
                    nud.Maximum = 0xFFFF;
                    break;
                case VarType.vtUInt32:
                    nud.Maximum = 0xFFFFFFFF;
                    break;
                case VarType.vtFloat:
                    nud.Maximum = 0x7F7FFFFF;
                    nud.Minimum = -0x7F7FFFFE;
                    nud.DecimalPlaces = 3;
                    break;
                default:
                    break;
            }
            nud.Width = 75;
            // ReadOnly only blocks typing; turning off arrow keys and setting Increment to 0 also
            // stops the spin buttons from changing the value.
            nud.ReadOnly = readOnly;
            nud.InterceptArrowKeys = !readOnly;
            if (readOnly)
                nud.Increment = 0;
            return nud;
        }


        /// <summary>
        /// Resizes every row with the panel so rows keep filling its width while it scrolls
        /// vertically.
        /// </summary>
        private void fpTest_Resize(object sender, EventArgs e)
        {
            for (var i = 0; i < ((FlowLayoutPanel)sender).Controls.Count; i++)
            {
                ((FlowLayoutPanel)sender).Controls[i].Width = ((FlowLayoutPanel)sender).Width - 30;
            }
        }

        /// <summary>
        /// Passing bSave as sender makes bAppend_Click overwrite the file instead of merging with
        /// it.
        /// </summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            bAppend_Click(sender, null);
        }

        private void bLoad_Click(object sender, EventArgs e)
        {
            // Loaded commands open in a new window rather than in this editor's test panel.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var serializer = new XmlSerializer(typeof(List<DynamicButton>));
                List<DynamicButton> buttons;
                try
                {
                    // XmlSerializer reports unreadable content as InvalidOperationException; other
                    // errors such as a file that cannot be opened are not caught here.
                    using (TextReader reader = new StreamReader(openFileDialog.FileName))
                        buttons = (List<DynamicButton>)serializer.Deserialize(reader);
                }
                catch (InvalidOperationException ex) // the file holds no command list
                {
                    MessageBox.Show(ex.Message);
                    return;
                }

                var newForm = new FormDynamicControls();
                // The file name is put before the window's title so several loaded windows can be
                // told apart.
                newForm.Text = Path.GetFileName(openFileDialog.FileName) + " - " + newForm.Text;
                for (var i = 0; i < buttons.Count; i++)
                {
                    var db = buttons[i];
                    PopulateCommand(ref db, newForm.fpTest);
                }
                newForm.Show();
            }

        }

        private void bAppend_Click(object sender, EventArgs e)
        {
            {
                // OverwritePrompt doubles as the mode flag: true for Save, false for Merge, and it
                // is tested again below.
                saveFileDialog.OverwritePrompt = sender == bSave;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var btForm = new FormButtonsSelector();
                    var oldButtons = new List<DynamicButton>();

                    // Merge reads the chosen file; if it is missing or unreadable, the exception
                    // is swallowed and the old list stays empty, so the result is a plain save.
                    if (!saveFileDialog.OverwritePrompt)
                    {
                        try
                        {
                            var serializer = new XmlSerializer(typeof(List<DynamicButton>));
                            using (TextReader reader = new StreamReader(saveFileDialog.FileName))
                            {
                                oldButtons = (List<DynamicButton>)serializer.Deserialize(reader);
                            }

                            // Existing commands start checked, so by default a merge keeps them;
                            // new commands are added unchecked.
                            foreach (var button in oldButtons)
                                btForm.checkedListBox2.SetItemChecked(btForm.checkedListBox2.Items.Add(button.ToString()), true);
                        }
                        catch (Exception)
                        {
                        }

                    }

                    // PrepForSerialization runs first because ToString and the serializer both
                    // need the type lists.
                    foreach (var button in DynamicButtons)
                    {
                        button.PrepForSerialization();
                        btForm.checkedListBox1.Items.Add(button.ToString());
                    }

                    if (oldButtons.Count > 0)
                        btForm.bSave.Text = "Merge";
                    else
                        btForm.bSave.Text = "Save";

                    if (btForm.ShowDialog(this) == DialogResult.OK)
                    {
                        var newButtons = new List<DynamicButton>();
                        // List index i maps to oldButtons[i] and DynamicButtons[i] because items
                        // were added in those orders; the file gets checked old commands first,
                        // then checked new ones.
                        for (var i = 0; i < btForm.checkedListBox2.Items.Count; i++)
                            if (btForm.checkedListBox2.GetItemChecked(i))
                                newButtons.Add(oldButtons[i]);
                        for (var i = 0; i < btForm.checkedListBox1.Items.Count; i++)
                            if (btForm.checkedListBox1.GetItemChecked(i))
                                newButtons.Add(DynamicButtons[i]);

                        var serializer = new XmlSerializer(typeof(List<DynamicButton>));
                        // StreamWriter replaces the file's contents with only the checked
                        // commands.
                        using (TextWriter writer = new StreamWriter(saveFileDialog.FileName))
                        {
                            serializer.Serialize(writer, newButtons);
                        }
                    }
                    btForm.Dispose();
                }
            }
        }

        /// <summary>
        /// Only the test panels are removed; DynamicButtons keeps its entries, so cleared commands
        /// are still offered when saving.
        /// </summary>
        private void bClear_Click(object sender, EventArgs e)
        {
            fpTest.Controls.Clear();
        }
    }
}
