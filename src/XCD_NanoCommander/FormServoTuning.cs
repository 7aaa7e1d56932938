/*
 * Hosts a servo-loop tuning window that mirrors a block of controller variables into editable
 * grids and moves one or two axes for testing. A background reader polls axis positions about
 * every 200 ms. About once a second, or right after an axis change, it triggers Synchronize on the
 * UI thread, which reloads every tuning value into the static TuneVals array and refreshes the
 * grids. Edits flow back one way: each grid's value-changed handler maps the edited row to a
 * TuneVars index through its tag, updates TuneVals and writes that variable to the controller.
 * Separate workers run back-and-forth moves on axis 0 and axis 1 until cancelled or until the
 * status reports an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XCD_NanoCommander
{
    public class FormServoTuning : Form
    {
        /// <summary>
        /// Holds the controller passed to the constructor; the other controller calls in this form
        /// go through Form1.Xcd2Controller.
        /// </summary>
        Xcd2Controller Xcd2Controller;

        /// <summary>
        /// Every i* constant below is an index into both TuneVars and TuneVals, which run in
        /// parallel; TuneVals[i] holds the value read from variable TuneVars[i].
        /// </summary>
        const int inAxes = 0;
        const int iAxis = 1;
        /// <summary>
        /// Biquad 1 uses five consecutive entries starting here (6..10); biquad 2 starts at 15 and
        /// the damping filter at 34, each also five long.
        /// </summary>
        const int iBqVars = 6;
        const int iBq2Vars = 15;
        const int iPeriod = 11;
        /// <summary>
        /// Entry 12 of TuneVars is the same variable number the biquad handlers read directly; its
        /// float bits are reinterpreted as a uint flag word, with 0x1000 enabling biquad 1 and
        /// 0x2000 enabling biquad 2.
        /// </summary>
        const int iFlags = 12;
        const int iKP = 2;
        const int iKV = 3;
        const int iKI = 4;
        const int iLI = 5;
        const int iENR = 20;
        const int iDZMIN = 21;
        const int iDZMAX = 22;
        const int iZFF = 23;
        const int iFRN = 24;
        const int iFRP = 25;
        const int iSLN = 26;
        const int iSLP = 27;
        const int iPEL = 28;
        const int iTEL = 29;
        const int iMTL = 30;
        const int iPKI = 31;
        const int iPLI = 32;
        const int iDCG = 33;
        const int iDcFiltVars = 34;
        const int iBlOut = 39;
        const int iKP2 = 40;
        const int iKP3 = 41;
        const int iKPL = 42;
        const int iKPN = 43;
        const int iKP2N = 44;
        const int iKP3N = 45;
        const int iKPLN = 46;

        /// <summary>
        /// Static, so it is shared by every instance of the form; it stays null until the first
        /// Synchronize, which is why the handlers test it before use.
        /// </summary>
        static float[] TuneVals;

        const int SERVO_PRESETS_NUM = 8;
        /// <summary>
        /// Stride between presets: preset i's variables sit at PresetVars[k] + i * 28, so preset
        /// 2's first entry is 1027 + 56 = 1083.
        /// </summary>
        const int iNEXT_PRESET = 28;

        /// <summary>
        /// Numeric format for the position boxes; F4 shows four decimals, so 12.3 displays as
        /// 12.3000.
        /// </summary>
        string FeedFormat = "F4";

        /// <summary>
        /// Public and static; Load lowers it to 200 while this window is open and FormClosed
        /// restores 100000.
        /// </summary>
        public static int StatusUpdatePeriod = 100000;
        /// <summary>
        /// Order matters: every i* constant and every RowDesc tag points at a slot here, and
        /// ReadVars returns values in this same order.
        /// </summary>
        static ushort[] TuneVars = { 981, 980, 13, 14, 15, 16, 17, 18, 19, 20, 21, 24, 900, 1, 2, 67, 68, 69, 70, 71, 22,
                                  40, 41, 42, 44, 43, 48, 47, 49, 50, 51, 64, 65, 96, 97, 98, 99, 100, 101, 112, 0x8F, 0x91, 0x93, 0x8E, 0x90, 0x92, 0x94 };

        /// <summary>
        /// Each row is labelled with the compiler name of its variable and tagged with its TuneVars
        /// index; TagByRow later turns an edited row back into that index.
        /// </summary>
        static dgv.RowDesc[] TuneDesc = new dgv.RowDesc[] {
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKP]]   ,1,iKP  ,null,0),
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iPKI]]  ,1,iPKI ,null,0),
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iPLI]]  ,1,iPLI ,null,0),
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKV]]   ,1,iKV  ,null,0),
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKI]]   ,1,iKI  ,null,0),
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iLI]]   ,1,iLI  ,null,0),
                    };


        /// <summary>
        /// Rows for the Advanced tab, built the same way from the same TuneVars slots.
        /// </summary>
        static dgv.RowDesc[] ConfDesc = new dgv.RowDesc[] {
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iDZMIN]]   ,1,iDZMIN  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iDZMAX]]   ,1,iDZMAX  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iZFF]]   ,1,iZFF  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iFRN]]   ,1,iFRN  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iFRP]]   ,1,iFRP  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iSLN]]   ,1,iSLN  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iSLP]]   ,1,iSLP  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iPEL]]   ,1,iPEL  ,null,0),  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iTEL]]   ,1,iTEL  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iMTL]]   ,1,iMTL  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iBlOut]]   ,1,iBlOut  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKP2]]   ,1,iKP2  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKP3]]   ,1,iKP3  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKPL]]   ,1,iKPL  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKPN]]   ,1,iKPN  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKP2N]]   ,1,iKP2N  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKP3N]]   ,1,iKP3N  ,null,0),   
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iKPLN]]   ,1,iKPLN  ,null,0),   
                    };

        /// <summary>
        /// A single row for the damping gain, shown above the damping biquad grid.
        /// </summary>
        static dgv.RowDesc[] DampingDesc = new dgv.RowDesc[] {  
            new dgv.RowDescFloat    (Compiler.varNames[TuneVars[iDCG]]    ,1,iDCG  ,null,0)
        };

        /// <summary>
        /// Last status array received through StatusChanged; null before the first read or after a
        /// null status, which is how StatusChanged detects a fresh connection.
        /// </summary>
        uint[] Status = null;
        /// <summary>
        /// Variable numbers listed in the Motion Parameters grid; row i of that grid always edits
        /// MotionPars[i].
        /// </summary>
        public byte[] MotionPars = new byte[] { 1, 2, 0x71 };


        public FormServoTuning(Xcd2Controller xcd2Controller)
        {
            InitializeComponent();
            Xcd2Controller = xcd2Controller;
        }

        /// <summary>
        /// Restores the saved move positions, delay and biquad types, then builds each grid. Every
        /// tab is made current before its grid is filled, and the form ends back on Basic. The
        /// position reader starts only after all grids exist, because its progress events call
        /// Synchronize, which writes into them.
        /// </summary>
        private void FormServoTuning_Load(object sender, EventArgs e)
        {
            txtPos1.Text = Configuration.Xml.Config.GetData("ServoTuner", "Params", "Pos1", "0.0");
            txtPos2.Text = Configuration.Xml.Config.GetData("ServoTuner", "Params", "Pos2", "10.0");
            txtDelay.Text = Configuration.Xml.Config.GetData("ServoTuner", "Params", "Delay", "200");

            tabControl2.SelectedTab = tpBasic;
            dgvTuning.Build(TuneDesc);
            tabControl2.SelectedTab = tpAdvanced;
            dgvConfig.Build(ConfDesc);
            tabControl2.SelectedTab = tpBiquad1;
            // Biquad 1 gets its filter type from the saved setting, falling back to Low-Pass.
            dgvBiquad1.SetBqType(Configuration.Xml.Config.GetData("ServoTuner", "Params", "BiquadSelector", "Low-Pass"));
            tabControl2.SelectedTab = tpBiquad2;
            dgvBiquad2.SetBqType(Configuration.Xml.Config.GetData("ServoTuner", "Params", "BiquadSelector2", "Low-Pass"));
            tabControl2.SelectedTab = tpDamping;
            dgvDamping.Build(DampingDesc);
            tabControl2.SelectedTab = tpDamping;
            dgvBiquadDamping.SetBqType(Configuration.Xml.Config.GetData("ServoTuner", "Params", "BiquadSelector3", "Low-Pass"));

            tabControl2.SelectedTab = tbPresets;
            ServoPreset_BuildTable();

            for (int i = 0; i < MotionPars.Length; i++)
            {
                // Value cells start as "0.0" and are overwritten by the first Synchronize.
                dgvMotionPars.Rows.Add(new object[] { Compiler.varNames[MotionPars[i]], "0.0" });
            }

            int type = 0;
            Xcd2Controller.GetGyroType(ref type);
            // A gyro type of 0 removes the Damping page entirely; Synchronize still fills its
            // grids, which just stay hidden.
            if (type == 0)
            {
                tabControl2.TabPages.Remove(tpDamping);
            }

            bgPositionReader.RunWorkerAsync();
            tabControl2.SelectedTab = tpBasic;

            // Asks the rest of the program for faster status updates while tuning; FormClosed puts
            // back 100000.
            StatusUpdatePeriod = 200;

            // The size at load time becomes the minimum, so the window can grow but not shrink
            // below its layout.
            MinimumSize = new Size(this.Size.Width, this.Size.Height);
        }

        System.Data.DataTable[] tblServoPresets = new System.Data.DataTable[SERVO_PRESETS_NUM];
        dgv[] dgvServoPresets = new dgv[SERVO_PRESETS_NUM];
        static ushort[] PresetVars = { 1027, 1028, 1029, 1030, 1031, 1032, 1033, 1034, 1035, 1036, 1037, 1038, 1039, 1040, 1041, 1042, 1043, 1044, 1045, 1046, 1047, 1048, 1049, 1050, 1051, 1052, 1053 };
        public static string[] PresetVarsNames = { "KP", "PKI", "PLI", "KV", "KI", "LI", "FNP", "FRN", "ENR", "DZMIN", "DZMAX", "BQ1A1", "BQ1A2", "BQ1B0", "BQ1B1", "BQ1B2",
                                                "BQ2A1", "BQ2A2", "BQ2B0", "BQ2B1", "BQ2B2", "DCG", "DCFA1", "DCFA2", "DCFB0", "DCFB1", "DCFB2" }; 
        /// <summary>
        /// Builds one tab, DataTable and grid per preset, then fills each grid with the preset's 27
        /// variables read from the controller. The value-changed handler is attached only after the
        /// rows are added, so the initial fill does not write anything back.
        /// </summary>
        private void ServoPreset_BuildTable()
        {
            for (int i = 0; i < SERVO_PRESETS_NUM; i++)
            {
                // create a populated datatable
                tblServoPresets[i] = new System.Data.DataTable();
                tblServoPresets[i].Columns.Add("Parameter");
                tblServoPresets[i].Columns["Parameter"].ReadOnly = true;
                tblServoPresets[i].Columns.Add("Value");
                // add a tabpage in the tabcontroll 
                tabServoPreset.TabPages.Add("Preset " + i.ToString());
                // build a datagridview in the tab
                dgvServoPresets[i] = new dgv();
                dgvServoPresets[i].RowHeadersVisible = false;
                tabServoPreset.TabPages[i].Controls.Add(dgvServoPresets[i]);
                dgvServoPresets[i].Dock = DockStyle.Fill;
                dgvServoPresets[i].DataSource = tblServoPresets[i];
                // read the vars in the xcd2 and populate the grid with the content
                ushort[] Vars = new ushort[PresetVars.Length];
                for (int k = 0; k < PresetVars.Length; k++)
                    Vars[k] = (ushort)(i * iNEXT_PRESET + PresetVars[k]);
                float[] var_vals = Form1.Xcd2Controller.ReadVars(Vars);
                for (int k = 0; k < PresetVarsNames.Length; k++)
                    tblServoPresets[i].Rows.Add(new object[] { PresetVarsNames[k], var_vals == null ? float.NaN : var_vals[k] });
                dgvServoPresets[i].Tag = i; // used for identify the right table
                dgvServoPresets[i].CellBeginEdit += dgv_CellBeginEdit;
                dgvServoPresets[i].CellEndEdit += dgv_CellEndEdit;
                dgvServoPresets[i].CellValueChanged += dgvServoPresets_CellValueChanged;
            }
        }
        /// <summary>
        /// The preset tab strip is owner-drawn, so this handler paints every tab: a lighter
        /// background when its state is exactly Selected, with the page text centred both ways.
        /// </summary>
        private void tabServoPreset_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(e.State == DrawItemState.Selected ? SystemBrushes.ControlLightLight : SystemBrushes.Control, e.Bounds);
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(tabServoPreset.TabPages[e.Index].Text, e.Font, Brushes.Black, e.Bounds, sf);
            }

        }
        /// <summary>
        /// Writes an edited preset value back to the controller. The preset comes from the selected
        /// tab rather than the sender's Tag, and the row index selects the PresetVars base, e.g.
        /// preset 1, row 3 gives 28 + 1030 = 1058. A value that cannot be converted is dropped
        /// silently by the empty catch.
        /// </summary>
        private void dgvServoPresets_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // get the tab corresponding to the selected pers id (ENUM 0-7)
            int pers_idx = tabServoPreset.SelectedIndex;
            int row_idx = e.RowIndex;
            // get the row of the data table where is the data we are editing in the grid view
            System.Data.DataRow dataRow = tblServoPresets[pers_idx].Rows[e.RowIndex];
            try
            {
                // get the value
                float _value = Convert.ToSingle(dataRow[1]);
                // construct the index
                ushort Var = (ushort)(pers_idx * iNEXT_PRESET + PresetVars[row_idx]);
                // write the value to the xcd2
                Form1.Xcd2Controller.WriteVar(Var, _value);
            }
            catch
            {
            }
            // Clears the edit marker so Synchronize may update cells again.
            cellEditActive.DeselectCell(false);

        }
        /// <summary>
        /// Stops all workers, saves the entry fields and biquad types, then pumps messages until
        /// the position reader and the axis-0 back-and-forth worker have ended. The pumping lets
        /// their queued progress and completion events run on this UI thread while waiting.
        /// </summary>
        private void FormServoTuning_FormClosed(object sender, FormClosedEventArgs e)
        {
            StatusUpdatePeriod = 100000;
            bgPositionReader.CancelAsync();
            bgBackAndForth.CancelAsync();
            bgBackAndForth1.CancelAsync();

            Configuration.Xml.Config.AddData("ServoTuner", "Params", "Pos1", txtPos1.Text, true);
            Configuration.Xml.Config.AddData("ServoTuner", "Params", "Pos2", txtPos2.Text, true);
            Configuration.Xml.Config.AddData("ServoTuner", "Params", "Delay", txtDelay.Text, true);
            Configuration.Xml.Config.AddData("ServoTuner", "Params", "BiquadSelector", dgvBiquad1.GetBqType(), true);
            Configuration.Xml.Config.AddData("ServoTuner", "Params", "BiquadSelector2", dgvBiquad2.GetBqType(), true);
            Configuration.Xml.Config.AddData("ServoTuner", "Params", "BiquadSelector3", dgvBiquadDamping.GetBqType(), true);
            

            while (bgPositionReader.IsBusy || bgBackAndForth.IsBusy) Application.DoEvents();

            if (Owner != null && !Owner.IsDisposed)
                Owner.Focus();
        }

        /// <summary>
        /// Polls the feedback of axes 0 and 1 every 200 ms and reports it to the UI thread.
        /// Starting at 1, count goes 201, 401, 601, 801, then 1001 resets it to 0, so every fifth
        /// tick (about once a second) reports progress 1, which makes the UI run Synchronize.
        /// </summary>
        private void bgPositionReader_DoWork(object sender, DoWorkEventArgs e)
        {
            int count = 1;
            while (!bgPositionReader.CancellationPending)
            {
                System.Threading.Thread.Sleep(200);
                count += 200;
                if (count >= 200 * 5) count = 0;
                // Set by an axis change; it forces the resync on this tick instead of waiting for
                // the next full cycle.
                if (forceUpdate)
                {
                    count = 0;
                    forceUpdate = false;
                }

                // While the controller is inactive nothing is reported, so the boxes keep their
                // last state.
                if (!Form1.Xcd2Controller.IsActive()) continue;
                // The same interned string literal is locked in ProgressChanged, so the two
                // sections never overlap.
                lock ("bgControlLoopReader")
                {
                    try
                    {
                        // Reads variable 9 once for axis 0 and once for axis 1, in that order.
                        float[] feedback = Form1.Xcd2Controller.ReadVarsAxis(new ushort[] { 9, 9 }, new int[] { 0, 1 });
                        bgPositionReader.ReportProgress(count == 0 ? 1 : 0, new float[] { feedback[0], feedback[1] });
                    }
                    catch
                    {
                        // Any read failure is reported as a one-element NaN array, which the UI
                        // takes as "position unknown".
                        bgPositionReader.ReportProgress(0, new float[] { float.NaN });
                    }
                }
            }
        }

#pragma warning disable 0219
        /// <summary>
        /// Runs on the UI thread. A NaN first element greys out both position boxes and skips the
        /// resync; otherwise both are shown with four decimals, and progress 1 triggers the
        /// periodic Synchronize.
        /// </summary>
        private void bgPositionReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock ("bgControlLoopReader")
            {
                float[] fpos = (float[])e.UserState;

                if (Single.IsNaN(fpos[0]))
                {
                    txtFPos.Enabled = false;
                    txtFPos_1.Enabled = false;
                }
                else
                {
                    txtFPos.Text = fpos[0].ToString(FeedFormat);
                    txtFPos.Enabled = true;

                    txtFPos_1.Text = fpos[1].ToString(FeedFormat);
                    txtFPos_1.Enabled = true;

                    if (e.ProgressPercentage == 1)
                    {
                        Synchronize();
                    }
                }

            }
        }
#pragma warning restore

        /// <summary>
        /// Moves axis 0 to position 1; input that does not parse as a float does nothing.
        /// </summary>
        private void buttonMoveTo1_Click(object sender, EventArgs e)
        {
            float pos;
            if (!float.TryParse(txtPos1.Text, out pos)) return;
            lock ("bgStatusReader") // Avoid conflicts with bgStatusReader
            {
                Form1.Xcd2Controller.Move(pos, 0);
                Form1.ResetStatus();    // Avoid bgStatusReader being locked for a long time when a motion is executed
            }
        }

        /// <summary>
        /// Moves axis 0 to position 2, also reached with the 2 key through FormServoTuning_KeyDown.
        /// </summary>
        private void buttonMoveTo2_Click(object sender, EventArgs e)
        {
            float pos;
            if (!float.TryParse(txtPos2.Text, out pos)) return;
            Form1.Xcd2Controller.Move(pos, 0);
        }
        /// <summary>
        /// Same as the position 1 move, but for axis 1 and its own entry fields.
        /// </summary>
        private void buttonMoveTo1_1_Click(object sender, EventArgs e)
        {
            float pos;
            if (!float.TryParse(txtPos1_1.Text, out pos)) return;
            lock ("bgStatusReader") // Avoid conflicts with bgStatusReader
            {
                Form1.Xcd2Controller.Move(pos, 1);
                Form1.ResetStatus();    // Avoid bgStatusReader being locked for a long time when a motion is executed
            }
        }

        private void buttonMoveTo2_1_Click(object sender, EventArgs e)
        {
            float pos;
            if (!float.TryParse(txtPos2_1.Text, out pos)) return;
            Form1.Xcd2Controller.Move(pos, 1);
        }

        /// <summary>
        /// Toggles the axis-0 back-and-forth test. Starting sends the axis to position 1 here, and
        /// the worker takes over once that move ends; pressing again while the worker runs only
        /// requests cancellation.
        /// </summary>
        private void buttonBackAndForth_Click(object sender, EventArgs e)
        {
            // Do Back & Forth with delay.
            if (txtPos1.Text == "" || txtPos2.Text == "" || txtDelay.Text == "") return;
            if (!bgBackAndForth.IsBusy)
            {
                // The three values travel to the worker as one array: [position 1, position 2,
                // delay in ms].
                float[] pos = new float[3] { Convert.ToSingle(txtPos1.Text), Convert.ToSingle(txtPos2.Text), Convert.ToSingle(txtDelay.Text) };
                buttonBackAndForth.Text = "Stop";
                buttonBackAndForth.ForeColor = Color.Red;
                lock ("bgStatusReader") // Avoid conflicts with bgStatusReader
                {
                    Form1.Xcd2Controller.Move(pos[0], 0);
                    Form1.ResetStatus();    // Avoid bgStatusReader being locked for a long time when a motion is executed
                    // Marks the cached status as moving right away, before the next status read
                    // arrives.
                    if (Status != null)
                        Status[0] |= 0x08;     // STATUS_IS_MOVING
                }
                bgBackAndForth.RunWorkerAsync(pos);
            }
            else
            {
                bgBackAndForth.CancelAsync();
            }
        }
        /// <summary>
        /// Axis-1 twin of the handler above, driving bgBackAndForth1 from the _1 fields.
        /// </summary>
        private void buttonBackAndForth_1_Click(object sender, EventArgs e)
        {
            // Do Back & Forth with delay.
            if (txtPos1_1.Text == "" || txtPos2_1.Text == "" || txtDelay_1.Text == "") return;
            if (!bgBackAndForth1.IsBusy)
            {
                float[] pos = new float[3] { Convert.ToSingle(txtPos1_1.Text), Convert.ToSingle(txtPos2_1.Text), Convert.ToSingle(txtDelay_1.Text) };
                buttonBackAndForth_1.Text = "Stop";
                buttonBackAndForth_1.ForeColor = Color.Red;
                lock ("bgStatusReader") // Avoid conflicts with bgStatusReader
                {
                    Form1.Xcd2Controller.Move(pos[0], 1);
                    Form1.ResetStatus();    // Avoid bgStatusReader being locked for a long time when a motion is executed
                    if (Status != null)
                        Status[0] |= 0x08;     // STATUS_IS_MOVING
                }
                bgBackAndForth1.RunWorkerAsync(pos);
            }
            else
            {
                bgBackAndForth1.CancelAsync();
            }
        }
        /// <summary>
        /// Public entry point that stops both back-and-forth workers; each one exits at its next
        /// cancellation check.
        /// </summary>
        public void ResetBackForth()
        {
            bgBackAndForth.CancelAsync();
            bgBackAndForth1.CancelAsync();
        }
        /// <summary>
        /// Waits for each move on axis 0 to finish, pauses for the delay, then sends the next
        /// target. Index starts at 1 because the click handler already issued the move to position
        /// 1. Example with 0, 10 and 200: arrive at 0, wait 200 ms, move to 10, arrive, wait 200
        /// ms, move to 0, and so on.
        /// </summary>
        private void bgBackAndForth_DoWork(object sender, DoWorkEventArgs e)
        {
            float[] pos = (float[])e.Argument;
            float[] status = null;
            uint[] istatus = new uint[2];
            int index = 1;
            bool Error = false;
            while (!bgBackAndForth.CancellationPending)
            {
                while (!bgBackAndForth.CancellationPending)
                {
                    // Reads variables 900 and 901 of axis 0 as floats; a null read is simply
                    // retried.
                    status = Form1.Xcd2Controller.ReadVarsAxis(new ushort[] { 900, 901 }, new int[] { 0,0 });
                    if (status == null) continue;

                    // Reinterprets the 8 bytes of the two floats as two uints so that status bits
                    // can be tested.
                    System.Buffer.BlockCopy(status, 0, istatus, 0, 8);
                    if ((istatus[0] & 0x10) != 0)
                    {
                        Error = true;
                        break;	// exit by error.
                    }
                    if ((istatus[0] & 0x08) == 0) break;	// position reached.
                    System.Threading.Thread.Sleep(50);
                }
                if (Error || bgBackAndForth.CancellationPending) return;

                // The delay field is truncated to whole milliseconds, so 150.7 waits 150 ms.
                System.Threading.Thread.Sleep((int)pos[2]);
                if (Error || bgBackAndForth.CancellationPending) return;
                Form1.Xcd2Controller.Move(pos[index], 0);
                index = (index == 0 ? 1 : 0);
            }
        }
        /// <summary>
        /// Same sequence on axis 1, using its own worker's cancellation flag.
        /// </summary>
        private void bgBackAndForth1_DoWork(object sender, DoWorkEventArgs e)
        {
            float[] pos = (float[])e.Argument;
            float[] status = null;
            uint[] istatus = new uint[2];
            int index = 1;
            bool Error = false;
            while (!bgBackAndForth1.CancellationPending)
            {
                while (!bgBackAndForth1.CancellationPending)
                {
                    // This is the same loop as bgBackAndForth_DoWork, run on axis 1.
                    status = Form1.Xcd2Controller.ReadVarsAxis(new ushort[] { 900, 901 }, new int[] { 1,1 });
                    if (status == null) continue;

                    System.Buffer.BlockCopy(status, 0, istatus, 0, 8);
                    if ((istatus[0] & 0x10) != 0)
                    {
                        Error = true;
                        break;	// exit by error.
                    }
                    if ((istatus[0] & 0x08) == 0) break;	// position reached.
                    System.Threading.Thread.Sleep(50);
                }
                if (Error || bgBackAndForth1.CancellationPending) return;

                System.Threading.Thread.Sleep((int)pos[2]);
                if (Error || bgBackAndForth1.CancellationPending) return;
                Form1.Xcd2Controller.Move(pos[index], 1);
                index = (index == 0 ? 1 : 0);
            }
        }

        /// <summary>
        /// Runs on the UI thread whenever the worker ends, whether through cancellation, an error
        /// bit or the form closing, and restores the button.
        /// </summary>
        private void bgBackAndForth_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonBackAndForth.Text = "Ba-Fo with Delay";
            buttonBackAndForth.ForeColor = Color.Black;
        }
        private void bgBackAndForth1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonBackAndForth_1.Text = "Ba-Fo with Delay";
            buttonBackAndForth_1.ForeColor = Color.Black;
        }
        #region dgv events

        /// <summary>
        /// Shared pattern for the Basic, Advanced and Damping grids: the row's tag is the TuneVars
        /// index, so the new value is cached in TuneVals and written to that variable. This handler
        /// is attached only by Synchronize, so edits made before the first sync are not sent.
        /// </summary>
        private void dgvTuning_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // find which index was changed from the grid data
            int tag_chg = dgvTuning.TagByRow(e.RowIndex);
            // updated the float array
            TuneVals[tag_chg] = (float)dgvTuning.ValueByTag(tag_chg);
            // send new value of the variable to the nano
            Form1.Xcd2Controller.WriteVar(TuneVars[tag_chg], TuneVals[tag_chg]);
            cellEditActive.DeselectCell(false);
        }
        /// <summary>
        /// Left empty so that bad cell input is ignored instead of raising the grid's default error
        /// dialog; the Advanced and both biquad grids share it.
        /// </summary>
        private void dgvTuning_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        private void dgvConfig_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // find which index was changed from the grid data
            int tag_chg = dgvConfig.TagByRow(e.RowIndex);
            // updated the float array
            TuneVals[tag_chg] = (float)dgvConfig.ValueByTag(tag_chg);
            // send new value of the variable to the nano
            Form1.Xcd2Controller.WriteVar(TuneVars[tag_chg], TuneVals[tag_chg]);
            cellEditActive.DeselectCell(false);
        }
        private void dgvDamping_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // find which index was changed from the grid data
            int tag_chg = dgvDamping.TagByRow(e.RowIndex);
            // updated the float array
            TuneVals[tag_chg] = (float)dgvDamping.ValueByTag(tag_chg);
            // send new value of the variable to the nano
            Form1.Xcd2Controller.WriteVar(TuneVars[tag_chg], TuneVals[tag_chg]);
            cellEditActive.DeselectCell(false);
        }
        #endregion

        /// <summary>
        /// Reloads every tuning value in one ReadVars call and pushes it into all grids. Each
        /// grid's value-changed handler is detached while it is filled, so these updates are not
        /// echoed back as writes, and a cell the user is currently editing is left alone. When the
        /// read fails, the array is replaced with zeros so that the indexing below still works.
        /// </summary>
        private void Synchronize()
        {
            // Read Tuning Parameters
            dgvTuning.CellValueChanged -= dgvTuning_CellValueChanged;
            TuneVals = Form1.Xcd2Controller.ReadVars(TuneVars);
            if (TuneVals == null) TuneVals = new float[TuneVars.Length];

            // Slot 0 holds the axis count and slot 1 the current axis; a missing or zero count
            // falls back to one axis, axis 0.
            if (float.IsNaN(TuneVals[0]) || TuneVals[0] == 0)
            {
                TuneVals[0] = 1;
                TuneVals[1] = 0;
            }

            // The axis list is rebuilt only when the count changes, with items "0".."n-1". This
            // replaces the designer's two entries on the first sync, and the list is enabled only
            // when there is more than one axis.
            if (cbAxis.Items.Count != TuneVals[0])
            {
                cbAxis.SelectedIndexChanged -= cbAxis_SelectedIndexChanged;
                cbAxis.Items.Clear();
                for (int i = 0; i < TuneVals[0]; i++)
                    cbAxis.Items.Add(i.ToString());
                cbAxis.Enabled = (TuneVals[0] > 1);
                cbAxis.SelectedIndex = 0;
                cbAxis.SelectedIndexChanged += cbAxis_SelectedIndexChanged;
            }
            // Follows the controller's current axis without firing cbAxis_SelectedIndexChanged,
            // which would set the axis again.
            if (cbAxis.SelectedIndex != (int)TuneVals[1])
            {
                cbAxis.SelectedIndexChanged -= cbAxis_SelectedIndexChanged;
                cbAxis.SelectedIndex = (int)TuneVals[1];
                cbAxis.SelectedIndexChanged += cbAxis_SelectedIndexChanged;
            }
            for (int i = 0; i < TuneDesc.Length; i++)
            {
                if (cellEditActive.Updatable(dgvTuning, 1, i))
                    dgvTuning.SetValueByTag(TuneDesc[i].Tag, TuneVals[TuneDesc[i].Tag]);
            }
            dgvTuning.CellValueChanged += dgvTuning_CellValueChanged;

            uint[] uflags = new uint[1];
            // Copies the 4 raw bytes of the flag slot into a uint, so bits 0x1000 and 0x2000 give
            // the enable state of each biquad.
            System.Buffer.BlockCopy(TuneVals, iFlags * 4, uflags, 0, 4);
            // A biquad grid with an open editor is skipped, so the user's partial input is not
            // overwritten.
            if (dgvBiquad1.EditingControl == null)
                dgvBiquad1.SetBqFactors(TuneVals, iBqVars, TuneVals[iPeriod], (uflags[0] & 0x1000) != 0);
            if (dgvBiquad2.EditingControl == null)
                dgvBiquad2.SetBqFactors(TuneVals, iBq2Vars, TuneVals[iPeriod], (uflags[0] & 0x2000) != 0);
            if (dgvBiquadDamping.EditingControl == null)
                dgvBiquadDamping.SetBqFactors(TuneVals, iDcFiltVars, TuneVals[iPeriod], true);

            // Read Configuration Parameters
            dgvConfig.CellValueChanged -= dgvConfig_CellValueChanged;
            for (int i = 0; i < ConfDesc.Length; i++)
            {
                if (cellEditActive.Updatable(dgvConfig, 1, i))
                    dgvConfig.SetValueByTag(ConfDesc[i].Tag, TuneVals[ConfDesc[i].Tag]);
            }
            dgvConfig.CellValueChanged += dgvConfig_CellValueChanged;

            // Read Damping Parameters
            dgvDamping.CellValueChanged -= dgvDamping_CellValueChanged;
            for (int i = 0; i < DampingDesc.Length; i++)
            {
                if (cellEditActive.Updatable(dgvDamping, 1, i))
                    dgvDamping.SetValueByTag(DampingDesc[i].Tag, TuneVals[DampingDesc[i].Tag]);
            }
            dgvDamping.CellValueChanged += dgvDamping_CellValueChanged;

            // Read Motion Parameters
            dgvMotionPars.CellValueChanged -= dgvMotionPars_CellValueChanged;
            // Motion parameters are read one variable at a time and stored as text.
            for (int i = 0; i < dgvMotionPars.Rows.Count; i++)
            {
                dgvMotionPars[1, i].Value = Form1.Xcd2Controller.ReadVar(MotionPars[i]).ToString();
            }
            dgvMotionPars.CellValueChanged += dgvMotionPars_CellValueChanged;
        }

        /// <summary>
        /// Writes an edited motion parameter only if its text parses as a float; other input stays
        /// in the cell without being sent.
        /// </summary>
        private void dgvMotionPars_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            float value;
            if (float.TryParse(Convert.ToString(dgvMotionPars[1, e.RowIndex].Value), out value))
                Form1.Xcd2Controller.WriteVar(MotionPars[e.RowIndex], value);
            cellEditActive.DeselectCell(false);
        }

        /// <summary>
        /// Keys 1 and 2 move axis 0 to the stored positions, the same as the two axis-0 buttons;
        /// the null event args are not used by those handlers.
        /// </summary>
        private void FormServoTuning_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.D1)
            {
                buttonMoveTo1_Click(sender, null);
            }
            else if (e.KeyCode == Keys.D2)
            {
                buttonMoveTo2_Click(sender, null);
            }
        }

        /// <summary>
        /// Called with each status read. The first non-null status after a null one, meaning a
        /// first read or a reconnect, triggers a full Synchronize; a null status clears the cache
        /// so that the next real one resyncs again.
        /// </summary>
        public void StatusChanged(uint[] aStatus)
        {
            if (aStatus != null)
            {
                if (Status == null)
                {
                    // If Status == null it means the control was connected or this is the first Status read. So re-sync!
                    Synchronize();
                }
            }
            Status = aStatus;
        }

        /// <summary>
        /// Row tag 1 is the enable switch, tag 2 the filter-type selector, and any other row is a
        /// coefficient. Enabling re-reads the live flag word, changes only this filter's bit and
        /// sends it with Config for the current axis. A type change recomputes the shown factors,
        /// and a coefficient edit writes all five biquad-1 values together.
        /// </summary>
        private void dgvBiquad1_bqCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvBiquad1.TagByRow(e.RowIndex) == 1)
            {
                float[] value = Form1.Xcd2Controller.ReadVars(new ushort[] { 900 });
                if (value != null)
                {
                    uint itmp = BitConverter.ToUInt32(BitConverter.GetBytes(value[0]), 0);
                    // The mask clears 0x1000 and the top bit and keeps the rest, e.g. 0x1008
                    // becomes 0x0008, and then becomes 0x1008 again if the grid is enabled.
                    itmp &= 0x7FFFEFFF;
                    if (dgvBiquad1.GetEnable())
                        itmp |= 0x1000;
                    TuneVals[iFlags] = BitConverter.ToSingle(BitConverter.GetBytes(itmp), 0);
                    Form1.Xcd2Controller.Config((byte)(TuneVals[iAxis]), new double[] { 900, TuneVals[iFlags] });
                }
            }
            else if (dgvBiquad1.TagByRow(e.RowIndex) == 2)
            {
                dgvBiquad1.SetBqType();
                uint[] uflags = new uint[1];
                if (TuneVals != null)
                {
                    System.Buffer.BlockCopy(TuneVals, iFlags * 4, uflags, 0, 4);
                    dgvBiquad1.SetBqFactors(TuneVals, iBqVars, TuneVals[iPeriod], (uflags[0] & 0x1000) != 0);
                }
            }
            else
            {
                if (TuneVals == null) return;
                // Recomputes the five stored factors from the grid using the loop period in slot
                // 11, before they are written.
                dgvBiquad1.GetBqFactors(ref TuneVals, iBqVars, TuneVals[iPeriod]);
                List<ushort> var_list = new List<ushort>();
                List<float> val_list = new List<float>();
                for (int i = 0; i < 5; i++)
                {
                    var_list.Add(TuneVars[iBqVars + i]);
                    val_list.Add(TuneVals[iBqVars + i]);
                }
                Form1.Xcd2Controller.WriteVars(var_list.ToArray(), val_list.ToArray());
            }
            cellEditActive.DeselectCell(false);
        }

        /// <summary>
        /// Biquad-2 twin of the handler above, using bit 0x2000 and slots 15..19.
        /// </summary>
        private void dgvBiquad2_bqCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvBiquad2.TagByRow(e.RowIndex) == 1)
            {
                float[] value = Form1.Xcd2Controller.ReadVars(new ushort[] { 900 });
                if (value != null)
                {
                    uint itmp = BitConverter.ToUInt32(BitConverter.GetBytes(value[0]), 0);
                    itmp &= 0x7FFFDFFF;
                    if (dgvBiquad2.GetEnable())
                        itmp |= 0x2000;
                    TuneVals[iFlags] = BitConverter.ToSingle(BitConverter.GetBytes(itmp), 0);
                    Form1.Xcd2Controller.Config((byte)(TuneVals[iAxis]), new double[] { 900, TuneVals[iFlags] });
                }
            }
            else if (dgvBiquad2.TagByRow(e.RowIndex) == 2)
            {
                dgvBiquad2.SetBqType();
                uint[] uflags = new uint[1];
                if (TuneVals != null)
                {
                    System.Buffer.BlockCopy(TuneVals, iFlags * 4, uflags, 0, 4);
                    dgvBiquad2.SetBqFactors(TuneVals, iBq2Vars, TuneVals[iPeriod], (uflags[0] & 0x2000) != 0);
                }
            }
            else
            {
                if (TuneVals == null) return;
                dgvBiquad2.GetBqFactors(ref TuneVals, iBq2Vars, TuneVals[iPeriod]);
                List<ushort> var_list = new List<ushort>();
                List<float> val_list = new List<float>();
                for (int i = 0; i < 5; i++)
                {
                    var_list.Add(TuneVars[iBq2Vars + i]);
                    val_list.Add(TuneVals[iBq2Vars + i]);
                }
                Form1.Xcd2Controller.WriteVars(var_list.ToArray(), val_list.ToArray());
            }
            cellEditActive.DeselectCell(false);
        }
        /// <summary>
        /// The damping filter has no enable row, so only the type row (tag 2) and coefficient rows
        /// are handled; coefficients go to slots 34..38.
        /// </summary>
        private void dgvBiquadDamping_bqCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvBiquadDamping.TagByRow(e.RowIndex) == 2)
            {
                dgvBiquadDamping.SetBqType();
                if (TuneVals != null)
                    dgvBiquadDamping.SetBqFactors(TuneVals, iDcFiltVars, TuneVals[iPeriod], true);
            }
            else
            {
                if (TuneVals == null) return;
                dgvBiquadDamping.GetBqFactors(ref TuneVals, iDcFiltVars, TuneVals[iPeriod]);
                List<ushort> var_list = new List<ushort>();
                List<float> val_list = new List<float>();
                for (int i = 0; i < 5; i++)
                {
                    var_list.Add(TuneVars[iDcFiltVars + i]);
                    val_list.Add(TuneVals[iDcFiltVars + i]);
                }
                Form1.Xcd2Controller.WriteVars(var_list.ToArray(), val_list.ToArray());
            }
            cellEditActive.DeselectCell(false);
        }
        /// <summary>
        /// Makes the selected axis current for later variable access, caches it in slot 1, and sets
        /// forceUpdate so the grids reload for that axis on the next reader tick, instead of up to
        /// a second later.
        /// </summary>
        private void cbAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TuneVals != null)
                TuneVals[iAxis] = cbAxis.SelectedIndex;
            Form1.Xcd2Controller.SetCommAxis(cbAxis.SelectedIndex);
            forceUpdate = true;
        }

        /// <summary>
        /// Tracks which grid cell is being edited; Synchronize asks it through Updatable before
        /// overwriting a cell.
        /// </summary>
        private CellEditActive cellEditActive = new CellEditActive();
        /// <summary>
        /// Written on the UI thread and read and cleared by bgPositionReader_DoWork.
        /// </summary>
        private bool forceUpdate = false;
        /// <summary>
        /// Shared by all grids, including the preset grids built at run time; DeselectCell is
        /// called with true here, while the value-changed handlers pass false.
        /// </summary>
        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            cellEditActive.DeselectCell(true);
        }
        private void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            cellEditActive.SelectNewCell((dgv)sender, e.ColumnIndex, e.RowIndex);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which holds timer1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires most events. The value-changed handlers of
        /// the Basic, Advanced, Damping and Motion grids are not wired here; Synchronize attaches
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormServoTuning));
            this.txtPos1 = new System.Windows.Forms.TextBox();
            this.txtPos2 = new System.Windows.Forms.TextBox();
            this.txtFPos = new System.Windows.Forms.TextBox();
            this.buttonMoveTo1 = new System.Windows.Forms.Button();
            this.buttonBackAndForth = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.bgPositionReader = new System.ComponentModel.BackgroundWorker();
            this.bgBackAndForth = new System.ComponentModel.BackgroundWorker();
            this.txtDelay = new System.Windows.Forms.TextBox();
            this.buttonMoveTo2 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dgvMotionPars = new dgv();
            this.Var = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tpBasic = new System.Windows.Forms.TabPage();
            this.dgvTuning = new dgv();
            this.tpAdvanced = new System.Windows.Forms.TabPage();
            this.dgvConfig = new dgv();
            this.tpBiquad1 = new System.Windows.Forms.TabPage();
            this.dgvBiquad1 = new Biquad();
            this.tpBiquad2 = new System.Windows.Forms.TabPage();
            this.dgvBiquad2 = new Biquad();
            this.tpDamping = new System.Windows.Forms.TabPage();
            this.dgvBiquadDamping = new Biquad();
            this.dgvDamping = new dgv();
            this.tbPresets = new System.Windows.Forms.TabPage();
            this.tabServoPreset = new System.Windows.Forms.TabControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbAxis = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFPos_1 = new System.Windows.Forms.TextBox();
            this.txtDelay_1 = new System.Windows.Forms.TextBox();
            this.txtPos2_1 = new System.Windows.Forms.TextBox();
            this.txtPos1_1 = new System.Windows.Forms.TextBox();
            this.buttonMoveTo1_1 = new System.Windows.Forms.Button();
            this.buttonMoveTo2_1 = new System.Windows.Forms.Button();
            this.buttonBackAndForth_1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.bgBackAndForth1 = new System.ComponentModel.BackgroundWorker();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMotionPars)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tpBasic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTuning)).BeginInit();
            this.tpAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).BeginInit();
            this.tpBiquad1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBiquad1)).BeginInit();
            this.tpBiquad2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBiquad2)).BeginInit();
            this.tpDamping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBiquadDamping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDamping)).BeginInit();
            this.tbPresets.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtPos1
            // 
            this.txtPos1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPos1.Location = new System.Drawing.Point(123, 419);
            this.txtPos1.Name = "txtPos1";
            this.txtPos1.Size = new System.Drawing.Size(85, 20);
            this.txtPos1.TabIndex = 3;
            // 
            // txtPos2
            // 
            this.txtPos2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPos2.Location = new System.Drawing.Point(123, 443);
            this.txtPos2.Name = "txtPos2";
            this.txtPos2.Size = new System.Drawing.Size(85, 20);
            this.txtPos2.TabIndex = 5;
            // 
            // txtFPos
            // 
            this.txtFPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtFPos.Location = new System.Drawing.Point(123, 491);
            this.txtFPos.Name = "txtFPos";
            this.txtFPos.Size = new System.Drawing.Size(86, 20);
            this.txtFPos.TabIndex = 8;
            // 
            // buttonMoveTo1
            // 
            this.buttonMoveTo1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonMoveTo1.Location = new System.Drawing.Point(14, 417);
            this.buttonMoveTo1.Name = "buttonMoveTo1";
            this.buttonMoveTo1.Size = new System.Drawing.Size(104, 23);
            this.buttonMoveTo1.TabIndex = 2;
            this.buttonMoveTo1.Text = "Move to Position &1";
            this.buttonMoveTo1.UseVisualStyleBackColor = true;
            this.buttonMoveTo1.Click += new System.EventHandler(this.buttonMoveTo1_Click);
            // 
            // buttonBackAndForth
            // 
            this.buttonBackAndForth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBackAndForth.Location = new System.Drawing.Point(14, 465);
            this.buttonBackAndForth.Name = "buttonBackAndForth";
            this.buttonBackAndForth.Size = new System.Drawing.Size(104, 23);
            this.buttonBackAndForth.TabIndex = 6;
            this.buttonBackAndForth.Text = "&Ba-Fo with Delay";
            this.buttonBackAndForth.UseVisualStyleBackColor = true;
            this.buttonBackAndForth.Click += new System.EventHandler(this.buttonBackAndForth_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 494);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Current Position";
            // 
            // bgPositionReader
            // 
            this.bgPositionReader.WorkerReportsProgress = true;
            this.bgPositionReader.WorkerSupportsCancellation = true;
            this.bgPositionReader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgPositionReader_DoWork);
            this.bgPositionReader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgPositionReader_ProgressChanged);
            // 
            // bgBackAndForth
            // 
            this.bgBackAndForth.WorkerSupportsCancellation = true;
            this.bgBackAndForth.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgBackAndForth_DoWork);
            this.bgBackAndForth.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgBackAndForth_RunWorkerCompleted);
            // 
            // txtDelay
            // 
            this.txtDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtDelay.Location = new System.Drawing.Point(123, 467);
            this.txtDelay.Name = "txtDelay";
            this.txtDelay.Size = new System.Drawing.Size(86, 20);
            this.txtDelay.TabIndex = 7;
            // 
            // buttonMoveTo2
            // 
            this.buttonMoveTo2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonMoveTo2.Location = new System.Drawing.Point(14, 441);
            this.buttonMoveTo2.Name = "buttonMoveTo2";
            this.buttonMoveTo2.Size = new System.Drawing.Size(104, 23);
            this.buttonMoveTo2.TabIndex = 4;
            this.buttonMoveTo2.Text = "Move to Position &2";
            this.buttonMoveTo2.UseVisualStyleBackColor = true;
            this.buttonMoveTo2.Click += new System.EventHandler(this.buttonMoveTo2_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 297);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(411, 102);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dgvMotionPars);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(403, 76);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Motion Parameters";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dgvMotionPars
            // 
            this.dgvMotionPars.AllowUserToAddRows = false;
            this.dgvMotionPars.AllowUserToDeleteRows = false;
            this.dgvMotionPars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMotionPars.ColumnHeadersVisible = false;
            this.dgvMotionPars.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Var,
            this.Val});
            this.dgvMotionPars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMotionPars.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvMotionPars.Location = new System.Drawing.Point(3, 3);
            this.dgvMotionPars.Name = "dgvMotionPars";
            this.dgvMotionPars.RowHeadersVisible = false;
            this.dgvMotionPars.Size = new System.Drawing.Size(397, 70);
            this.dgvMotionPars.TabIndex = 3;
            this.dgvMotionPars.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvMotionPars.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            // 
            // Var
            // 
            this.Var.HeaderText = "Var";
            this.Var.Name = "Var";
            this.Var.ReadOnly = true;
            this.Var.Width = 115;
            // 
            // Val
            // 
            this.Val.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Val.HeaderText = "Val";
            this.Val.Name = "Val";
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.tpBasic);
            this.tabControl2.Controls.Add(this.tpAdvanced);
            this.tabControl2.Controls.Add(this.tpBiquad1);
            this.tabControl2.Controls.Add(this.tpBiquad2);
            this.tabControl2.Controls.Add(this.tpDamping);
            this.tabControl2.Controls.Add(this.tbPresets);
            this.tabControl2.Location = new System.Drawing.Point(12, 30);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(411, 261);
            this.tabControl2.TabIndex = 2;
            // 
            // tpBasic
            // 
            this.tpBasic.Controls.Add(this.dgvTuning);
            this.tpBasic.Location = new System.Drawing.Point(4, 22);
            this.tpBasic.Name = "tpBasic";
            this.tpBasic.Padding = new System.Windows.Forms.Padding(3);
            this.tpBasic.Size = new System.Drawing.Size(403, 235);
            this.tpBasic.TabIndex = 0;
            this.tpBasic.Text = "Basic";
            this.tpBasic.UseVisualStyleBackColor = true;
            // 
            // dgvTuning
            // 
            this.dgvTuning.AllowUserToAddRows = false;
            this.dgvTuning.AllowUserToDeleteRows = false;
            this.dgvTuning.AllowUserToResizeRows = false;
            this.dgvTuning.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTuning.ColumnHeadersVisible = false;
            this.dgvTuning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTuning.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvTuning.Location = new System.Drawing.Point(3, 3);
            this.dgvTuning.Name = "dgvTuning";
            this.dgvTuning.RowHeadersVisible = false;
            this.dgvTuning.Size = new System.Drawing.Size(397, 229);
            this.dgvTuning.TabIndex = 0;
            this.dgvTuning.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvTuning.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvTuning.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTuning_DataError);
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Controls.Add(this.dgvConfig);
            this.tpAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.Size = new System.Drawing.Size(403, 235);
            this.tpAdvanced.TabIndex = 1;
            this.tpAdvanced.Text = "Advanced";
            this.tpAdvanced.UseVisualStyleBackColor = true;
            // 
            // dgvConfig
            // 
            this.dgvConfig.AllowUserToAddRows = false;
            this.dgvConfig.AllowUserToDeleteRows = false;
            this.dgvConfig.AllowUserToResizeRows = false;
            this.dgvConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConfig.ColumnHeadersVisible = false;
            this.dgvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConfig.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvConfig.Location = new System.Drawing.Point(0, 0);
            this.dgvConfig.Name = "dgvConfig";
            this.dgvConfig.RowHeadersVisible = false;
            this.dgvConfig.Size = new System.Drawing.Size(403, 235);
            this.dgvConfig.TabIndex = 1;
            this.dgvConfig.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvConfig.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvConfig.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTuning_DataError);
            // 
            // tpBiquad1
            // 
            this.tpBiquad1.Controls.Add(this.dgvBiquad1);
            this.tpBiquad1.Location = new System.Drawing.Point(4, 22);
            this.tpBiquad1.Name = "tpBiquad1";
            this.tpBiquad1.Size = new System.Drawing.Size(403, 235);
            this.tpBiquad1.TabIndex = 2;
            this.tpBiquad1.Text = "Biquad 1";
            this.tpBiquad1.UseVisualStyleBackColor = true;
            // 
            // dgvBiquad1
            // 
            this.dgvBiquad1.AllowUserToAddRows = false;
            this.dgvBiquad1.AllowUserToDeleteRows = false;
            this.dgvBiquad1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBiquad1.ColumnHeadersVisible = false;
            this.dgvBiquad1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBiquad1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvBiquad1.Location = new System.Drawing.Point(0, 0);
            this.dgvBiquad1.Name = "dgvBiquad1";
            this.dgvBiquad1.RowHeadersVisible = false;
            this.dgvBiquad1.Size = new System.Drawing.Size(403, 235);
            this.dgvBiquad1.TabIndex = 0;
            this.dgvBiquad1.bqCellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBiquad1_bqCellValueChanged);
            this.dgvBiquad1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvBiquad1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvBiquad1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTuning_DataError);
            // 
            // tpBiquad2
            // 
            this.tpBiquad2.Controls.Add(this.dgvBiquad2);
            this.tpBiquad2.Location = new System.Drawing.Point(4, 22);
            this.tpBiquad2.Name = "tpBiquad2";
            this.tpBiquad2.Size = new System.Drawing.Size(403, 235);
            this.tpBiquad2.TabIndex = 3;
            this.tpBiquad2.Text = "Biquad 2";
            this.tpBiquad2.UseVisualStyleBackColor = true;
            // 
            // dgvBiquad2
            // 
            this.dgvBiquad2.AllowUserToAddRows = false;
            this.dgvBiquad2.AllowUserToDeleteRows = false;
            this.dgvBiquad2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBiquad2.ColumnHeadersVisible = false;
            this.dgvBiquad2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBiquad2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvBiquad2.Location = new System.Drawing.Point(0, 0);
            this.dgvBiquad2.Name = "dgvBiquad2";
            this.dgvBiquad2.RowHeadersVisible = false;
            this.dgvBiquad2.Size = new System.Drawing.Size(403, 235);
            this.dgvBiquad2.TabIndex = 0;
            this.dgvBiquad2.bqCellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBiquad2_bqCellValueChanged);
            this.dgvBiquad2.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvBiquad2.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvBiquad2.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTuning_DataError);
            // 
            // tpDamping
            // 
            this.tpDamping.Controls.Add(this.dgvBiquadDamping);
            this.tpDamping.Controls.Add(this.dgvDamping);
            this.tpDamping.Location = new System.Drawing.Point(4, 22);
            this.tpDamping.Name = "tpDamping";
            this.tpDamping.Size = new System.Drawing.Size(403, 235);
            this.tpDamping.TabIndex = 4;
            this.tpDamping.Text = "Damping Cancellation";
            this.tpDamping.UseVisualStyleBackColor = true;
            // 
            // dgvBiquadDamping
            // 
            this.dgvBiquadDamping.AllowUserToAddRows = false;
            this.dgvBiquadDamping.AllowUserToDeleteRows = false;
            this.dgvBiquadDamping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBiquadDamping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBiquadDamping.ColumnHeadersVisible = false;
            this.dgvBiquadDamping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvBiquadDamping.Location = new System.Drawing.Point(0, 23);
            this.dgvBiquadDamping.Name = "dgvBiquadDamping";
            this.dgvBiquadDamping.RowHeadersVisible = false;
            this.dgvBiquadDamping.Size = new System.Drawing.Size(507, 229);
            this.dgvBiquadDamping.TabIndex = 0;
            this.dgvBiquadDamping.bqCellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBiquadDamping_bqCellValueChanged);
            this.dgvBiquadDamping.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvBiquadDamping.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            // 
            // dgvDamping
            // 
            this.dgvDamping.AllowUserToAddRows = false;
            this.dgvDamping.AllowUserToDeleteRows = false;
            this.dgvDamping.AllowUserToResizeRows = false;
            this.dgvDamping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDamping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDamping.ColumnHeadersVisible = false;
            this.dgvDamping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvDamping.Location = new System.Drawing.Point(0, 0);
            this.dgvDamping.Name = "dgvDamping";
            this.dgvDamping.RowHeadersVisible = false;
            this.dgvDamping.Size = new System.Drawing.Size(507, 29);
            this.dgvDamping.TabIndex = 0;
            this.dgvDamping.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvDamping.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            // 
            // tbPresets
            // 
            this.tbPresets.Controls.Add(this.tabServoPreset);
            this.tbPresets.Location = new System.Drawing.Point(4, 22);
            this.tbPresets.Name = "tbPresets";
            this.tbPresets.Size = new System.Drawing.Size(403, 235);
            this.tbPresets.TabIndex = 5;
            this.tbPresets.Text = "Servo Presets";
            this.tbPresets.UseVisualStyleBackColor = true;
            // 
            // tabServoPreset
            // 
            this.tabServoPreset.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabServoPreset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabServoPreset.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabServoPreset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabServoPreset.ItemSize = new System.Drawing.Size(30, 70);
            this.tabServoPreset.Location = new System.Drawing.Point(0, 0);
            this.tabServoPreset.Multiline = true;
            this.tabServoPreset.Name = "tabServoPreset";
            this.tabServoPreset.SelectedIndex = 0;
            this.tabServoPreset.Size = new System.Drawing.Size(403, 235);
            this.tabServoPreset.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabServoPreset.TabIndex = 5;
            this.tabServoPreset.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabServoPreset_DrawItem);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, -1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(411, 30);
            this.tableLayoutPanel1.TabIndex = 30;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cbAxis);
            this.panel3.Location = new System.Drawing.Point(168, 3);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(1);
            this.panel3.Size = new System.Drawing.Size(74, 24);
            this.panel3.TabIndex = 1;
            // 
            // cbAxis
            // 
            this.cbAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAxis.FormattingEnabled = true;
            this.cbAxis.Items.AddRange(new object[] {
            "Axis 0",
            "Axis 1"});
            this.cbAxis.Location = new System.Drawing.Point(1, 1);
            this.cbAxis.Name = "cbAxis";
            this.cbAxis.Size = new System.Drawing.Size(72, 21);
            this.cbAxis.TabIndex = 30;
            this.cbAxis.SelectedIndexChanged += new System.EventHandler(this.cbAxis_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(100, 402);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Axis 0";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(313, 402);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Axis 1";
            // 
            // txtFPos_1
            // 
            this.txtFPos_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtFPos_1.Location = new System.Drawing.Point(331, 491);
            this.txtFPos_1.Name = "txtFPos_1";
            this.txtFPos_1.Size = new System.Drawing.Size(85, 20);
            this.txtFPos_1.TabIndex = 35;
            // 
            // txtDelay_1
            // 
            this.txtDelay_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtDelay_1.Location = new System.Drawing.Point(331, 467);
            this.txtDelay_1.Name = "txtDelay_1";
            this.txtDelay_1.Size = new System.Drawing.Size(85, 20);
            this.txtDelay_1.TabIndex = 34;
            // 
            // txtPos2_1
            // 
            this.txtPos2_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPos2_1.Location = new System.Drawing.Point(331, 443);
            this.txtPos2_1.Name = "txtPos2_1";
            this.txtPos2_1.Size = new System.Drawing.Size(85, 20);
            this.txtPos2_1.TabIndex = 33;
            // 
            // txtPos1_1
            // 
            this.txtPos1_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPos1_1.Location = new System.Drawing.Point(331, 419);
            this.txtPos1_1.Name = "txtPos1_1";
            this.txtPos1_1.Size = new System.Drawing.Size(85, 20);
            this.txtPos1_1.TabIndex = 32;
            // 
            // buttonMoveTo1_1
            // 
            this.buttonMoveTo1_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonMoveTo1_1.Location = new System.Drawing.Point(221, 417);
            this.buttonMoveTo1_1.Name = "buttonMoveTo1_1";
            this.buttonMoveTo1_1.Size = new System.Drawing.Size(104, 23);
            this.buttonMoveTo1_1.TabIndex = 37;
            this.buttonMoveTo1_1.Text = "Move to Position &1";
            this.buttonMoveTo1_1.UseVisualStyleBackColor = true;
            this.buttonMoveTo1_1.Click += new System.EventHandler(this.buttonMoveTo1_1_Click);
            // 
            // buttonMoveTo2_1
            // 
            this.buttonMoveTo2_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonMoveTo2_1.Location = new System.Drawing.Point(221, 441);
            this.buttonMoveTo2_1.Name = "buttonMoveTo2_1";
            this.buttonMoveTo2_1.Size = new System.Drawing.Size(104, 23);
            this.buttonMoveTo2_1.TabIndex = 38;
            this.buttonMoveTo2_1.Text = "Move to Position &2";
            this.buttonMoveTo2_1.UseVisualStyleBackColor = true;
            this.buttonMoveTo2_1.Click += new System.EventHandler(this.buttonMoveTo2_1_Click);
            // 
            // buttonBackAndForth_1
            // 
            this.buttonBackAndForth_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBackAndForth_1.Location = new System.Drawing.Point(221, 465);
            this.buttonBackAndForth_1.Name = "buttonBackAndForth_1";
            this.buttonBackAndForth_1.Size = new System.Drawing.Size(104, 23);
            this.buttonBackAndForth_1.TabIndex = 39;
            this.buttonBackAndForth_1.Text = "&Ba-Fo with Delay";
            this.buttonBackAndForth_1.UseVisualStyleBackColor = true;
            this.buttonBackAndForth_1.Click += new System.EventHandler(this.buttonBackAndForth_1_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(241, 494);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 40;
            this.label4.Text = "Current Position";
            // 
            // bgBackAndForth1
            // 
            this.bgBackAndForth1.WorkerSupportsCancellation = true;
            this.bgBackAndForth1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgBackAndForth1_DoWork);
            this.bgBackAndForth1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgBackAndForth1_RunWorkerCompleted);
            // 
            // FormServoTuning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 516);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonBackAndForth_1);
            this.Controls.Add(this.buttonMoveTo2_1);
            this.Controls.Add(this.buttonMoveTo1_1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFPos_1);
            this.Controls.Add(this.txtDelay_1);
            this.Controls.Add(this.txtPos2_1);
            this.Controls.Add(this.txtPos1_1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBackAndForth);
            this.Controls.Add(this.buttonMoveTo2);
            this.Controls.Add(this.buttonMoveTo1);
            this.Controls.Add(this.txtFPos);
            this.Controls.Add(this.txtDelay);
            this.Controls.Add(this.txtPos2);
            this.Controls.Add(this.txtPos1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormServoTuning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tune Servo Loop";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormServoTuning_FormClosed);
            this.Load += new System.EventHandler(this.FormServoTuning_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormServoTuning_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMotionPars)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tpBasic.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTuning)).EndInit();
            this.tpAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).EndInit();
            this.tpBiquad1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBiquad1)).EndInit();
            this.tpBiquad2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBiquad2)).EndInit();
            this.tpDamping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBiquadDamping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDamping)).EndInit();
            this.tbPresets.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txtPos1;
        private System.Windows.Forms.TextBox txtPos2;
        private System.Windows.Forms.TextBox txtFPos;
        private System.Windows.Forms.Button buttonMoveTo1;
        private System.Windows.Forms.Button buttonBackAndForth;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Worker started in Load that polls positions and drives the periodic resync; it reports
        /// progress and supports cancellation.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgPositionReader;
        /// <summary>
        /// Axis-0 back-and-forth worker; it only supports cancellation and reports completion to
        /// restore its button.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgBackAndForth;
        private System.Windows.Forms.TextBox txtDelay;
        private dgv dgvMotionPars;
        private System.Windows.Forms.Button buttonMoveTo2;
        private dgv dgvTuning;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Var;
        private System.Windows.Forms.DataGridViewTextBoxColumn Val;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tpBasic;
        private System.Windows.Forms.TabPage tpAdvanced;
        private dgv dgvConfig;
        /// <summary>
        /// Enabled in the designer; no tick handler is attached to it in this form.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tpBiquad1;
        private System.Windows.Forms.TabPage tpBiquad2;
        /// <summary>
        /// The Biquad grids expose bqCellValueChanged, which the form handles in place of the plain
        /// cell event to apply filter edits.
        /// </summary>
        private Biquad dgvBiquad1;
        private Biquad dgvBiquad2;
        private System.Windows.Forms.TabPage tpDamping;
        private dgv dgvDamping;
        private Biquad dgvBiquadDamping;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Axis selector inside panel3; its items are rebuilt by Synchronize from the axis count.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAxis;
        private System.Windows.Forms.TabPage tbPresets;
        private System.Windows.Forms.TabControl tabServoPreset;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFPos_1;
        private System.Windows.Forms.TextBox txtDelay_1;
        private System.Windows.Forms.TextBox txtPos2_1;
        private System.Windows.Forms.TextBox txtPos1_1;
        private System.Windows.Forms.Button buttonMoveTo1_1;
        private System.Windows.Forms.Button buttonMoveTo2_1;
        private System.Windows.Forms.Button buttonBackAndForth_1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Axis-1 back-and-forth worker, started and stopped by buttonBackAndForth_1 and
        /// ResetBackForth.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgBackAndForth1;

        #endregion
    }
}
