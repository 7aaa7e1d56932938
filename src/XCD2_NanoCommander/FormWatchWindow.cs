/*
 * A window for choosing controller variables per axis for two real-time monitor channels and four
 * watch slots; it shows the watch values, lets the user write them, and can log them to a file. UI
 * event handlers only raise int flags. A BackgroundWorker loop, run about every 40 ms, picks up
 * those flags, reads the controls through Invoke, sends monitor commands, rebuilds the watch slot
 * table and reads the active slots from the controller. Its reports, each with a timestamp, are
 * shown on every fourth report and logged on every report. Settings are restored on Load after
 * SetLayout has filled the lists and started the worker, and saved on FormClosed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using XCD_NanoCommander;

namespace XCD2_NanoCommander
{
    public partial class FormWatchWindow : Form
    {
        /// <summary>
        /// Guards the change flag below so a get or set from the UI thread and from the worker
        /// never interleave. The lock object is static, so every instance of the form shares it.
        /// Each get and set is atomic on its own, but DoWork's test and its later clear are two
        /// separate calls.
        /// </summary>
        private static readonly object _RtMonitor1Changed_Lock = new object();
        private int _RtMonitor1Changed = 0;
        /// <summary>
        /// Set to 1 by UI handlers when monitor channel 0's axis, variable or scaling changes;
        /// DoWork sends the new setup and clears it back to 0.
        /// </summary>
        public int RtMonitor1Changed
        {
            get { lock (_RtMonitor1Changed_Lock) { return _RtMonitor1Changed; } }
            set { lock (_RtMonitor1Changed_Lock) { _RtMonitor1Changed = value; } }
        }

        private static readonly object _RtMonitor2Changed_Lock = new object();
        private int _RtMonitor2Changed = 0;
        public int RtMonitor2Changed
        {
            get { lock (_RtMonitor2Changed_Lock) { return _RtMonitor2Changed; } }
            set { lock (_RtMonitor2Changed_Lock) { _RtMonitor2Changed = value; } }
        }

        /// <summary>
        /// Raised by any watch combo box or watch axis change; DoWork then rebuilds WatchVarsSt
        /// from the four rows.
        /// </summary>
        private static readonly object _WatchVarChanged_Lock = new object();
        private int _WatchVarChanged = 0;
        public int WatchVarChanged
        {
            get { lock (_WatchVarChanged_Lock) { return _WatchVarChanged; } }
            set { lock (_WatchVarChanged_Lock) { _WatchVarChanged = value; } }
        }

        /// <summary>
        /// Parallel arrays filled by Compiler.GetVarList: a combo box's SelectedIndex indexes the
        /// Ids array to get the variable id sent to the controller.
        /// </summary>
        private string[] varMonitorNames;
        private ushort[] varMonitorIds;
        private string[] varWatchNames;
        private ushort[] varWatchIds;

        /// <summary>
        /// Multipliers passed to MonitorVar for channels 0 and 1. They change only when Enter is
        /// pressed on a parseable scaling box, and being static they keep their value for the next
        /// window opened.
        /// </summary>
        static float RtVarScaling1 = 1, RtVarScaling2 = 1;
        /// <summary>
        /// Axis count from the controller; SetLayout uses it to bound every axis selector to
        /// 0..AxisNum-1.
        /// </summary>
        static int AxisNum;

        /// <summary>
        /// Non-null only while the Log box is checked; ProgressChanged writes one line per report
        /// to it.
        /// </summary>
        private StreamWriter logFile = null;

        System.Collections.Generic.List<int[]> WatchVars = new System.Collections.Generic.List<int[]>();
        /// <summary>
        /// One watch slot as the worker sees it: the id to read, the axis to read it on, and
        /// whether the slot takes part in the read at all.
        /// </summary>
        private struct stWatchVars
        {
            public ushort VarId;
            public byte Axis;
            public bool Active;
        }
        /// <summary>
        /// Four slots, one per watch row. Written by the worker when WatchVarChanged is set, and
        /// read by the worker's read step and by ProgressChanged on the UI thread.
        /// </summary>
        stWatchVars[] WatchVarsSt = new stWatchVars[4];

        /// <summary>
        /// Source of each report's timestamp: started at Load and restarted when logging begins, so
        /// log times count from the moment the log opened.
        /// </summary>
        Stopwatch LogStopWatch = new Stopwatch();

        public FormWatchWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A stored index of -1, which is what FormClosed saves when a box has no selection, or any
        /// other negative value is turned into 0, the first list entry.
        /// </summary>
        private int ReadSelectedIndexFromFile(string Section, string Name)
        {
            int temp = Configuration.Xml.Config.GetData("WatchWindow", Section, Name, 0);
            if (temp > -1)
                return temp;
            else
                return 0;
        }
        private void WatchWindow_Load(object sender, EventArgs e)
        {
            // Must run before SetLayout, which sizes the axis selectors from this count.
            AxisNum = Form1.Xcd2Controller.GetAxisNum();

            SetLayout(AxisNum);

            // Locks the current size as the smallest the user can shrink the window to.
            this.MinimumSize = new System.Drawing.Size(Size.Width, Size.Height);

            // Reading last settings. Assigning a stored axis outside Minimum..Maximum, or an index
            // beyond the list, throws. The catch leaves the defaults that SetLayout set.
            try
            {
                RtAxis1.Value = Configuration.Xml.Config.GetData("WatchWindow", "RTMonitor", "RtAxis1", 0);
                RtVar1.SelectedIndex = ReadSelectedIndexFromFile("RTMonitor", "RtVar1");
                tbScaling1.Text = Configuration.Xml.Config.GetData("WatchWindow", "RTMonitor", "tbScaling1", "");
                // Simulates an Enter key press so the restored text is parsed into RtVarScaling1 and
                // the channel is flagged for resending.
                if (tbScaling1.Text != "")
                    tbScaling1_KeyPress(tbScaling1, new KeyPressEventArgs((Char)13));

                RtAxis2.Value = Configuration.Xml.Config.GetData("WatchWindow", "RTMonitor", "RtAxis2", 0);
                RtVar2.SelectedIndex = ReadSelectedIndexFromFile("RTMonitor", "RtVar2");
                tbScaling2.Text = Configuration.Xml.Config.GetData("WatchWindow", "RTMonitor", "tbScaling2", "");
                if (tbScaling2.Text != "")
                    tbScaling2_KeyPress(tbScaling2, new KeyPressEventArgs((Char)13));

                // Each restored value raises the control's change event, so the flags get set and
                // the worker applies the restored setup on its next pass.
                WatchAxis0.Value = Configuration.Xml.Config.GetData("WatchWindow", "Watch", "Axis_0", 0);
                WatchVar0.SelectedIndex = ReadSelectedIndexFromFile("Watch", "Var_0");

                WatchAxis1.Value = Configuration.Xml.Config.GetData("WatchWindow", "Watch", "Axis_1", 0);
                WatchVar1.SelectedIndex = ReadSelectedIndexFromFile("Watch", "Var_1");

                WatchAxis2.Value = Configuration.Xml.Config.GetData("WatchWindow", "Watch", "Axis_2", 0);
                WatchVar2.SelectedIndex = ReadSelectedIndexFromFile("Watch", "Var_2");

                WatchAxis3.Value = Configuration.Xml.Config.GetData("WatchWindow", "Watch", "Axis_3", 0);
                WatchVar3.SelectedIndex = ReadSelectedIndexFromFile("Watch", "Var_3");

            }
            catch
            {
                // First time is not much data for initial values
            }

            // Starts the timestamp clock only after the restore, although the worker started
            // inside SetLayout may already be reporting.
            LogStopWatch.Start();
        }

        /// <summary>
        /// Saves the axis as a decimal string and the selection as an index, mirroring what Load
        /// reads back; a box with no selection saves -1.
        /// </summary>
        private void FormWatchWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Save controls data
            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "RtAxis1", RtAxis1.Value.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "RtVar1", RtVar1.SelectedIndex.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "tbScaling1", tbScaling1.Text, true);

            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "RtAxis2", RtAxis2.Value.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "RtVar2", RtVar2.SelectedIndex.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "RTMonitor", "tbScaling2", tbScaling2.Text, true);

            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Axis_0", WatchAxis0.Value.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Var_0", WatchVar0.SelectedIndex.ToString(), true);

            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Axis_1", WatchAxis1.Value.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Var_1", WatchVar1.SelectedIndex.ToString(), true);

            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Axis_2", WatchAxis2.Value.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Var_2", WatchVar2.SelectedIndex.ToString(), true);

            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Axis_3", WatchAxis3.Value.ToString(), true);
            Configuration.Xml.Config.AddData("WatchWindow", "Watch", "Var_3", WatchVar3.SelectedIndex.ToString(), true);

            // Writes the collected entries; before this call the AddData calls above are not
            // guaranteed to reach storage.
            Configuration.Xml.Config.Flush();

            // Closes a log still open when the window closes, so buffered lines are flushed.
            if (logFile != null)
            {
                logFile.Close();
                logFile = null;
            }
        }

        /// <summary>
        /// Prepares the controls and then starts the worker, which is why it must run exactly once
        /// before any restore touches the lists.
        /// </summary>
        private void SetLayout(int axis_num)
        {
            // Value is set to 0 before the bounds change. For example, with 4 axes every selector
            // ranges 0..3.
            RtAxis1.Value = 0;
            RtAxis1.Maximum = axis_num - 1;
            RtAxis1.Minimum = 0;
            RtAxis2.Value = 0;
            RtAxis2.Maximum = axis_num - 1;
            RtAxis2.Minimum = 0;

            WatchAxis0.Value = 0;
            WatchAxis0.Maximum = axis_num - 1;
            WatchAxis0.Minimum = 0;
            WatchAxis1.Value = 0;
            WatchAxis1.Maximum = axis_num - 1;
            WatchAxis1.Minimum = 0;
            WatchAxis2.Value = 0;
            WatchAxis2.Maximum = axis_num - 1;
            WatchAxis2.Minimum = 0;
            WatchAxis3.Value = 0;
            WatchAxis3.Maximum = axis_num - 1;
            WatchAxis3.Minimum = 0;

            // The same tag is passed to both list queries; only the last argument differs between
            // the monitor list and the watch list.
            ushort tag = 4097;
            Compiler.GetVarList(out varMonitorNames, out varMonitorIds, tag, 0, 4);
            RtVar1.Items.AddRange(varMonitorNames);
            RtVar2.Items.AddRange(varMonitorNames);

            Compiler.GetVarList(out varWatchNames, out varWatchIds, tag, 0, 0);
            WatchVar0.Items.AddRange(varWatchNames);
            WatchVar1.Items.AddRange(varWatchNames);
            WatchVar2.Items.AddRange(varWatchNames);
            WatchVar3.Items.AddRange(varWatchNames);
            
            // Appends a literal "900" entry after the compiler list. Its index is therefore
            // varWatchNames.Length and does not index into varWatchIds, so the worker and the
            // KeyPress handler recognize it by its text.
            WatchVar0.Items.Add("900");
            WatchVar1.Items.Add("900");
            WatchVar2.Items.Add("900");
            WatchVar3.Items.Add("900");

            // These assignments fire the change handlers. The RT flags they set are cleared below
            // so no monitor command goes out until the user or Load changes something, while
            // WatchVarChanged stays 1 so the first worker pass builds the watch slots.
            RtVar1.SelectedIndex = 0;
            RtVar2.SelectedIndex = 0;

            WatchVar0.SelectedIndex = 0;
            WatchVar1.SelectedIndex = 0;
            WatchVar2.SelectedIndex = 0;
            WatchVar3.SelectedIndex = 0;

            tbScaling1.Text = RtVarScaling1.ToString();
            tbScaling2.Text = RtVarScaling2.ToString();

            // Cleared here so the index changes just made do not send a monitor command on the
            // first worker pass.
            RtMonitor1Changed = 0;
            RtMonitor2Changed = 0;

            // Started last because the worker indexes varMonitorIds and varWatchIds, which are
            // filled above.
            BgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Takes effect only on Enter (char 13) with text that parses as a float; other keys, or
        /// unparseable text, leave RtVarScaling1 unchanged. For example, typing 2.5 and pressing
        /// Enter sets the scaling to 2.5 and flags channel 0 for resending.
        /// </summary>
        private void tbScaling1_KeyPress(object sender, KeyPressEventArgs e)
        {
            float res;
            if (Single.TryParse(tbScaling1.Text, out res))
            {
                if (e.KeyChar == (Char)13)
                {
                    RtVarScaling1 = res;
                    RtMonitor1Changed = 1;
                }
            }
        }

        /// <summary>
        /// Same as tbScaling1_KeyPress, for monitor channel 1.
        /// </summary>
        private void tbScaling2_KeyPress(object sender, KeyPressEventArgs e)
        {
            float res;
            if (Single.TryParse(tbScaling2.Text, out res))
            {
                if (e.KeyChar == (Char)13)
                {
                    RtVarScaling2 = res;
                    RtMonitor2Changed = 1;
                }
            }
        }

        /// <summary>
        /// Shared by RtAxis1 and RtVar1, including the event raised by reflection when the
        /// drop-down closes.
        /// </summary>
        private void RtMonitor1_Changed(object sender, EventArgs e)
        {
            RtMonitor1Changed = 1;
        }

        private void RtMonitor2_Changed(object sender, EventArgs e)
        {
            RtMonitor2Changed = 1;
        }

        /// <summary>
        /// Runs on a worker thread until CancelAsync. Each cycle applies any flagged changes, reads
        /// the active watch slots and reports them, then sleeps for the rest of a 40 ms period.
        /// Controls are touched only inside Invoke, which blocks until the UI thread runs the
        /// delegate.
        /// </summary>
        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            int refreshTime = 40; //40mS
            int Counter = 0;
            // Checked once per cycle, so cancellation takes effect after the current cycle and its
            // sleep.
            while (BgWorker.CancellationPending == false)
            {
                lock ("BgWorker")
                {
                    sw = Stopwatch.StartNew();

                    if (RtMonitor1Changed == 1)
                    {
                        // Cleared before the controls are read, so a change made while this block
                        // runs raises the flag again and is applied on the next cycle.
                        RtMonitor1Changed = 0;
                        int mon_axis = 0;
                        int mon_index = 0;
                        // The controls are read on the UI thread; the axis selector is enabled
                        // only when the chosen variable's id passes CheckVarTag with 1024.
                        this.Invoke((MethodInvoker)delegate
                        {
                            mon_axis = (int)RtAxis1.Value;
                            mon_index = RtVar1.SelectedIndex;

                            RtAxis1.Enabled = Compiler.CheckVarTag(varMonitorIds[mon_index], 1024);
                        });

                        // Index 0, the first list entry, stops monitor channel 0 instead of
                        // monitoring a variable.
                        if (mon_index != 0)
                            Form1.Xcd2Controller.MonitorVar(0, varMonitorIds[mon_index], RtVarScaling1, mon_axis);
                        else
                            Form1.Xcd2Controller.MonitorStop(0);
                    }

                    if (RtMonitor2Changed == 1)
                    {
                        RtMonitor2Changed = 0;
                        int mon_axis = 0;
                        int mon_index = 0;
                        this.Invoke((MethodInvoker)delegate
                        {
                            mon_axis = (int)RtAxis2.Value;
                            mon_index = RtVar2.SelectedIndex;

                            RtAxis2.Enabled = Compiler.CheckVarTag(varMonitorIds[mon_index], 1024);
                        });

                        if (mon_index != 0)
                            Form1.Xcd2Controller.MonitorVar(1, varMonitorIds[mon_index], RtVarScaling2, mon_axis);
                        else
                            Form1.Xcd2Controller.MonitorStop(1);
                    }

                    if (WatchVarChanged == 1)
                    {
                        // The UI state is captured first, and the table is rebuilt afterwards on
                        // this thread from those copies.
                        WatchVarChanged = 0;
                        int[] var_axis = new int[4];
                        int[] var_index = new int[4];
                        bool[] Found900 = new bool[4];

                        this.Invoke((MethodInvoker)delegate
                        {
                            var_axis[0] = (int)WatchAxis0.Value;
                            var_axis[1] = (int)WatchAxis1.Value;
                            var_axis[2] = (int)WatchAxis2.Value;
                            var_axis[3] = (int)WatchAxis3.Value;

                            // The "900" entry is appended after the compiler list, so its
                            // SelectedIndex does not map into varWatchIds. It is detected by its
                            // text and sent as the literal id 900 instead. A pass started while
                            // Load restores the settings can run this on the worker (Mono), and
                            // see the entry's index before its text; that index reads no id, and
                            // the restore's change event brings another pass.
                            if (WatchVar0.Text == "900")
                            {
                                var_index[0] = 900;
                                WatchAxis0.Enabled = true;
                                Found900[0] = true;
                            }
                            else
                            {
                                var_index[0] = WatchVar0.SelectedIndex;
                                WatchAxis0.Enabled = var_index[0] < varWatchIds.Length && Compiler.CheckVarTag(varWatchIds[var_index[0]], 1024);
                                Found900[0] = false;
                            }

                            if (WatchVar1.Text == "900")
                            {
                                var_index[1] = 900;
                                WatchAxis1.Enabled = true;
                                Found900[1] = true;
                            }
                            else
                            {
                                var_index[1] = WatchVar1.SelectedIndex;
                                WatchAxis1.Enabled = var_index[1] < varWatchIds.Length && Compiler.CheckVarTag(varWatchIds[var_index[1]], 1024);
                                Found900[1] = false;
                            }

                            if (WatchVar2.Text == "900")
                            {
                                var_index[2] = 900;
                                WatchAxis2.Enabled = true;
                                Found900[2] = true;
                            }
                            else
                            {
                                var_index[2] = WatchVar2.SelectedIndex;
                                WatchAxis2.Enabled = var_index[2] < varWatchIds.Length && Compiler.CheckVarTag(varWatchIds[var_index[2]], 1024);
                                Found900[2] = false;
                            }

                            if (WatchVar3.Text == "900")
                            {
                                var_index[3] = 900;
                                WatchAxis3.Enabled = true;
                                Found900[3] = true;
                            }
                            else
                            {
                                var_index[3] = WatchVar3.SelectedIndex;
                                WatchAxis3.Enabled = var_index[3] < varWatchIds.Length && Compiler.CheckVarTag(varWatchIds[var_index[3]], 1024);
                                Found900[3] = false;
                            }
                        });

                        // Every slot is deactivated first, so a row whose selection is invalid
                        // drops out of the read instead of keeping an old id.
                        for (int cw = 0; cw < 4; cw++)
                        {
                            WatchVarsSt[cw].Active = false;
                            if (Found900[cw] == false)
                            {
                                // Index 0 is treated as "nothing selected" and skipped, and so
                                // is the "900" entry's index, varWatchIds.Length, read before
                                // its text (see above).
                                if (var_index[cw] < 1 || var_index[cw] >= varWatchIds.Length)
                                    continue;

                                WatchVarsSt[cw].Axis = (byte)var_axis[cw];
                                WatchVarsSt[cw].VarId = varWatchIds[var_index[cw]];
                                WatchVarsSt[cw].Active = true;
                            }
                            else
                            {
                                WatchVarsSt[cw].Axis = (byte)var_axis[cw];
                                WatchVarsSt[cw].VarId = 900;
                                WatchVarsSt[cw].Active = true;
                            }
                        }
                    }

                    // varList and axisList are built in slot order from active slots only. For
                    // example, with slots 0 and 2 active, the lists hold two entries and the
                    // results come back as [slot0, slot2].
                    bool cmd = false;
                    System.Collections.Generic.List<ushort> varList = new System.Collections.Generic.List<ushort>();
                    System.Collections.Generic.List<int> axisList = new System.Collections.Generic.List<int>();
                    for (int cw = 0; cw < 4; cw++)
                    {
                        if (WatchVarsSt[cw].Active == true)
                        {
                            cmd = true;
                            varList.Add(WatchVarsSt[cw].VarId);
                            axisList.Add(WatchVarsSt[cw].Axis);
                        }
                    }

                    if (cmd)
                    {
                        // When no slot is active, nothing is read and nothing is reported, so the
                        // display and the log pause.
                        float[] watch_res = Form1.Xcd2Controller.ReadVarsAxis(varList.ToArray(), axisList.ToArray());
                        float[] temp;
                        // Element 0 is always the timestamp in Stopwatch ticks. A null read still
                        // reports it alone, so the log keeps its time line.
                        if (watch_res == null)
                            temp = new float[] { LogStopWatch.ElapsedTicks };
                        else
                        {
                            System.Collections.Generic.List<float> subVars = new System.Collections.Generic.List<float>();
                            subVars.Add(LogStopWatch.ElapsedTicks);
                            subVars.AddRange(watch_res);
                            temp = subVars.ToArray();
                        }
                        // Counter counts reports, not cycles; ProgressChanged uses it to refresh
                        // the text boxes on every fourth report.
                        BgWorker.ReportProgress(Counter++, temp);
                    }

                    sw.Stop();
                }

                if (BgWorker.CancellationPending == false)
                {
                    // Converts ticks to milliseconds. For example, a cycle that took 15 ms sleeps
                    // 25 ms, and one that took 40 ms or more does not sleep.
                    int took = (int)(((double)sw.ElapsedTicks / Stopwatch.Frequency) * 1000);
                    int extra_wait_time = refreshTime - took;
                    if (extra_wait_time > 0)
                        Thread.Sleep(extra_wait_time);
                }
            }
        }

        /// <summary>
        /// For a row set to "900", the float's 32 bits are shown as 8 hex digits instead of as a
        /// number; other rows use float.ToString. For example, 1.0f becomes 0x3f800000.
        /// </summary>
        string CheckIfHexRequire(float var, int watchId)
        {
            bool is900 = false;
            switch (watchId)
            {
                case 0:
                    if(WatchVar0.Text == "900")
                        is900 = true;
                    break;
                case 1:
                    if(WatchVar1.Text == "900")
                        is900 = true;
                    break;
                case 2:
                    if(WatchVar2.Text == "900")
                        is900 = true;
                    break;
                case 3:
                    if(WatchVar3.Text == "900")
                        is900 = true;
                    break;
            }

            if (is900)
            {
                // Rebuilds an int from the four bytes, least significant first. A negative result
                // still prints as 8 digits, because Convert.ToString with base 16 gives the
                // two's-complement form of an int.
                byte[] customBytes = BitConverter.GetBytes(var);
                int value = customBytes[0];
                value |= customBytes[1] << 8;
                value |= customBytes[2] << 16;
                value |= customBytes[3] << 24;
                return "0x" + Convert.ToString(value, 16).PadLeft(8, '0');
            }
            else
                return var.ToString();
        }

        /// <summary>
        /// Runs on the UI thread for each worker report. It splits off the timestamp, pairs the
        /// remaining values with the active slots, updates the value boxes on every fourth report,
        /// and logs every report.
        /// </summary>
        private void BgWorker_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            // With a roughly 40 ms cycle, the boxes refresh about every 160 ms, while the log
            // still gets each report.
            bool watchTime = (e.ProgressPercentage % 4) == 0;
            float[] temp = (float[])e.UserState;
            // A report always holds at least the timestamp; results stays null when the read
            // returned nothing.
            float timeStamp = temp[0];
            float[] results = null;
            if (temp.Length > 1)
            {
                results = new float[temp.Length - 1];
                Array.Copy(temp, 1, results, 0, temp.Length - 1);
            }

            string rtValue = null;
            // fieldIndex advances only for active slots, because results hold one value per active
            // slot in slot order, the same order in which DoWork built varList. WatchVarsSt can
            // change on the worker between a read and this report, so a report stops at its last value.
            for (int cw = 0, fieldIndex = 0; (results != null) && (cw < 4) && (fieldIndex < results.Length); cw++)
            {
                if (WatchVarsSt[cw].Active == true)
                {
                    float var = results[fieldIndex++];
                    if (rtValue == null)
                        rtValue = var.ToString();
                    else
                        rtValue += ", " + var.ToString();

                    if (watchTime)
                    {
                        switch (cw)
                        {
                            case 0:
                                // The box the user is editing (enter_tag 1 to 4 for slots 0 to 3)
                                // is skipped, so a live value does not overwrite typed text.
                                if (enter_tag != 1)
                                    this.Invoke((MethodInvoker)delegate { WatchVarValue0.Text = CheckIfHexRequire(var, 0); });
                                break;
                            case 1:
                                if (enter_tag != 2)
                                    this.Invoke((MethodInvoker)delegate { WatchVarValue1.Text = CheckIfHexRequire(var, 1); });
                                break;
                            case 2:
                                if (enter_tag != 3)
                                    this.Invoke((MethodInvoker)delegate { WatchVarValue2.Text = CheckIfHexRequire(var, 2); });
                                break;
                            case 3:
                                if (enter_tag != 4)
                                    this.Invoke((MethodInvoker)delegate { WatchVarValue3.Text = CheckIfHexRequire(var, 3); });
                                break;
                        }
                    }
                }
            }

            if( logFile != null )
            {
                // The line becomes milliseconds since logging started followed by the comma-joined
                // values. For example, 2,500,000 ticks at a frequency of 10,000,000 gives "250,
                // 1.5, 3". With no values the line ends in "250, ".
                rtValue = ((int)((timeStamp / (float)Stopwatch.Frequency) * 1000f)).ToString() + ", " + rtValue;
                logFile.WriteLine(rtValue);
            }
        }

        /// <summary>
        /// The worker's Invoke calls need the UI thread, so the wait loop pumps messages; a plain
        /// blocking wait could hold the worker inside Invoke and never see it finish.
        /// </summary>
        private void WatchWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stop our BackgroundWorker
            BgWorker.CancelAsync();

            // Wait until BackgroundWorker is finished
            while (BgWorker.IsBusy)
            {
                // Keep UI messages moving, so the form remains 
                // responsive during the wait.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Shared by all four watch combo boxes and axis selectors; any change rebuilds all four
        /// slots.
        /// </summary>
        private void WatchVar_SelectedIndexChanged(object sender, EventArgs e)
        {
            WatchVarChanged = 1;
        }

        private void cbLog_CheckedChanged(object sender, EventArgs e)
        {
            if (cbLog.Checked)
            {
                // Creates a file named from the local time in yyyyMMdd_HHmmss form, with a .txt
                // extension, in the process's current directory.
                logFile = System.IO.File.CreateText(DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
                LogStopWatch.Stop();
                // Restarts the clock so the log's first timestamp is near 0 ms.
                LogStopWatch = Stopwatch.StartNew();
            }
            else
            {
                // Closing flushes the written lines; ProgressChanged stops logging once the field
                // is null.
                logFile.Close();
                logFile = null;
            }
        }

        /// <summary>
        /// 0 when no value box is being edited; otherwise the Tag (1 to 4) of the box being edited,
        /// which maps to watch slot 0 to 3.
        /// </summary>
        int enter_tag = 0;
        /// <summary>
        /// The Tag strings set in the designer ("1" to "4") become enter_tag, which pauses live
        /// updates for that box; the green background marks edit mode.
        /// </summary>
        private void tbValueVarXXX_Enter(object sender, EventArgs e)
        {
            enter_tag = Convert.ToInt32(((TextBox)sender).Tag);
            ((TextBox)sender).BackColor = System.Drawing.Color.LightGreen;
        }

        /// <summary>
        /// On Enter, the slot is chosen from enter_tag and not from sender. A "900" row takes a hex
        /// value sent with Config; other rows take a float sent with WriteVarAxis. In both cases
        /// edit mode then ends.
        /// </summary>
        private void tbValueVarXXX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (Char)13)
            {
                float res = 0;
                TextBox tb = null;
                int index = 0;
                int axis = 0;
                string text = "";
                switch (enter_tag)
                {
                    case 1:
                        tb = WatchVarValue0;
                        text = WatchVar0.Text;
                        index = WatchVar0.SelectedIndex;
                        axis = (int)WatchAxis0.Value;
                        break;
                    case 2:
                        tb = WatchVarValue1;
                        text = WatchVar1.Text;
                        index = WatchVar1.SelectedIndex;
                        axis = (int)WatchAxis1.Value;
                        break;
                    case 3:
                        tb = WatchVarValue2;
                        text = WatchVar2.Text;
                        index = WatchVar2.SelectedIndex;
                        axis = (int)WatchAxis2.Value;
                        break;
                    case 4:
                        tb = WatchVarValue3;
                        text = WatchVar3.Text;
                        index = WatchVar3.SelectedIndex;
                        axis = (int)WatchAxis3.Value;
                        break;
                }

                if (tb == null)
                    return;

                // Any selected name containing "900" takes the hex path, not only the appended
                // entry.
                if (text.Contains("900"))
                {
                    if (tb.Text.Contains("0x"))
                    {
                        char[] testNumber = tb.Text.ToCharArray();
                        bool test = true;
                        // Needs "0x" at the start and exactly 10 characters in all, so 8 hex
                        // digits follow the prefix.
                        if (testNumber[0] == '0' && testNumber[1] == 'x')
                        {
                            if (testNumber.Length != 10)
                            {
                                MessageBox.Show("Must be 8 chars!", "900 Variable error");
                            }
                            else
                            {
                                for (int cw = 2; cw < 10; cw++)
                                {
                                    if (Compiler.IsHexDigit(testNumber[cw]) == false)
                                    {
                                        test = false;
                                        MessageBox.Show("Wrong Hex value!", "900 Variable error");
                                        break;
                                    }
                                }
                                if (test)
                                {
                                    // The 32 bits are copied unchanged into a float, the reverse
                                    // of CheckIfHexRequire. For example, 0x3F800000 is sent as
                                    // 1.0f, together with 900, to the row's axis.
                                    UInt32 value = Convert.ToUInt32(tb.Text, 16);
                                    float[] newValue = new float[1];
                                    Buffer.BlockCopy(BitConverter.GetBytes(value), 0, newValue, 0, 4);
                                    Form1.Xcd2Controller.Config((byte)axis, new double[] { 900, newValue[0] });
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Missing 0x on start", "900 Variable error");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Missing 0x", "900 Variable error");
                    }
                }
                else
                {
                    bool parseResult = Single.TryParse(tb.Text, out res);
                    // Index 0 and the appended entry's index are rejected, as in the worker;
                    // unparseable text is dropped without a message.
                    if (parseResult && (index > 0) && (index < varWatchIds.Length))
                    {
                        // A variable whose id has tag 16 but not tag 32 is not written; the box
                        // flashes red for 250 ms, with DoEvents so the color is painted before the
                        // sleep.
                        if (Compiler.CheckVarTag(varWatchIds[index], 16) == true &&
                           Compiler.CheckVarTag(varWatchIds[index], 32) == false)
                        {
                            // Shows the user that it cannot be saved
                            ((TextBox)sender).BackColor = System.Drawing.Color.Red;
                            Application.DoEvents();
                            Thread.Sleep(250);
                        }
                        else
                            Form1.Xcd2Controller.WriteVarAxis( varWatchIds[index], res, axis );
                    }
                }

                // Ends edit mode whether or not the write happened, so live updates resume for
                // this box.
                tbValueVarXXX_Leave(sender, null);
            }
        }

        /// <summary>
        /// Called both by the real Leave event and directly from KeyPress. It only resets state, so
        /// running twice gives the same result.
        /// </summary>
        private void tbValueVarXXX_Leave(object sender, EventArgs e)
        {
            enter_tag = 0;
            ((TextBox)sender).BackColor = WatchVar0.BackColor;

            // Moves the active control off the text box so the user can see that edit mode has
            // ended.
            this.ActiveControl = label6;
        }

        /// <summary>
        /// KeyPreview is set on the form, so Esc (27) reaches this handler even while a value box
        /// has focus and cancels the edit without writing.
        /// </summary>
        private void FormWatchWindow_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                this.ActiveControl = label6;
                enter_tag = 0;
            }
        }

        /// <summary>
        /// Shared by all six combo boxes despite its name; it turns off autocomplete while the list
        /// is open.
        /// </summary>
        private void WatchVar0_DropDown(object sender, EventArgs e)
        {
            // Disabling AutoComplete by moving it to None
            ((ComboBox)sender).AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
        }

        /// <summary>
        /// Restores Suggest instead of the designer's SuggestAppend, and raises
        /// SelectedIndexChanged for the box, so its change flag is set even when the index stayed
        /// the same.
        /// </summary>
        private void WatchVar0_DropDownClosed(object sender, EventArgs e)
        {
            // Enabling AutoComplete by moving it back to Suggest
            ((ComboBox)sender).AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;

            // As closing Dropdown will not trigger the SelectedIndexChanged event, so triggering it.
            MethodInfo m = ((ComboBox)sender).GetType().GetMethod("OnSelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // OnSelectedIndexChanged is protected, so reflection is used to call it from outside
            // the ComboBox class.
            m.Invoke((ComboBox)sender, new object[] { EventArgs.Empty });
        }
    }
}
