/*
 * Lets the user edit one drive axis's configuration in a two-column grid and drive it in open
 * loop, while a background worker polls the controller. bgPositionReader_DoWork reads three
 * variables every 200 ms and passes them to bgPositionReader_ProgressChanged on the UI thread,
 * which shows the position, updates the indicator images when status bits change, and about once a
 * second calls Synchronize to reload the configuration into the grid and axis selector. A grid
 * edit goes through dgvConfig_CellValueChanged to WriteValues, which does a read-modify-write of
 * the matching controller variable. The static ConfVals array is shared state: Synchronize fills
 * it, and WriteValues and cbAxis_SelectedIndexChanged read and update it.
 */
#define StandardLoop
#define EnhancedLoop
#define PaCo

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace XCD_NanoCommander
{
    /// <summary>
    /// Loop de posición abierto
    /// </summary>
    public partial class FormOpenLoop : Form
    {
        /// <summary>
        /// Load sets this to 200 while the form is open, and FormClosed sets it back to 100000.
        /// </summary>
        public static int StatusUpdatePeriod = 100000;
        /// <summary>
        /// Controller variable numbers read together by Synchronize. The index constants below give
        /// each one's position here and in ConfVals, so the order must match them; for example,
        /// iFaultDisable = 9 selects 910.
        /// </summary>
        private static ushort[] ConfVars = new ushort[] { 900, 902, 903, 22, 53, 39, 51, 981, 980, 910 };

        /// <summary>
        /// Pairs a display text with a one-byte variable number.
        /// </summary>
        public struct TuneVarDe 
        {
            public string Text;
            public byte Var;
            public TuneVarDe (string aText, byte aVar)
            {
                Text = aText;
                Var = aVar;
            }
        }
                
        /// <summary>
        /// Positions in ConfVars and ConfVals. WriteValues maps grid rows 8–11 onto iENR..iMTL with
        /// n - iAxis + iENR, so row 8 gives index 3 (variable 22) and row 11 gives index 6
        /// (variable 51).
        /// </summary>
        const int
            iStatus = 0,
            iSafetyDisable = 1,
            iSafetyInvert = 2,
            iENR = 3,
            iDOFFS = 4,
            iDOL = 5,
            iMTL = 6,
            inAxes = 7,
            iAxis = 8,
            iFaultDisable = 9;


        /// <summary>
        /// Values read for ConfVars, in the same order. Status-style entries are bit patterns held
        /// in the float's bits, and the code reads them back with Buffer.BlockCopy. The array stays
        /// null until the first Synchronize.
        /// </summary>
        static float[] ConfVals;
        private TextBox txtFPos;
        private Label label1;
        private System.ComponentModel.BackgroundWorker bgPositionReader;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private dgv dgvConfig;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        internal Panel PanelCommand;
        internal Button ButtonZeroOLC;
        internal Label Label_100;
        internal Label Label17;
        internal TextBox TextBoxOLC;
        internal Label Label_0;
        internal Label Label__100;
        internal TrackBar TrackBarOLC;
        private Panel panel1;
        private PictureBox pictureBoxNL;
        private ImageList imageList1;
        private PictureBox pictureBoxMNC;
        private PictureBox pictureBoxEmerg;
        private PictureBox pictureBoxPL;
        internal Label label6;
        internal Label labelMNC;
        internal Label label8;
        internal Label label9;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel3;
        private ComboBox cbAxis;

        /// <summary>
        /// Synchronize asks this through Updatable before it overwrites rows 8–11, so that a value
        /// being typed is not replaced by a poll.
        /// </summary>
        CellEditActive cellEditActive = new CellEditActive();
        string FeedFormat = "F4";

        /// <summary>
        /// The row order fixes every row index used below: rows 0–3 are checkboxes, row 4 is the
        /// drive mode, rows 5–7 are switch polarities, and rows 8–11 are numeric text.
        /// </summary>
        string[] dgvConfigLines = new string [] 
        { "Inverse Drive Output",
          "Inverse Feedback",
          "Temperature Compensation",
          "Temperature Fault",
          "Drive Mode",
          "Negative Limit Switch", 
          "Positive Limit Switch",
          "Emergency Stop",
          "ENR",
          "DOFFS",
          "DOL",
          "MTL"
        };

        /// <summary>
        /// Index 0 is shown when status bit 0x10000 is set, and WriteValues sets that bit for it.
        /// </summary>
        string[] DriveModes = new string[2] { "Normal", "Linear (AB5)" };

        public FormOpenLoop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Status is set by StatusChanged and bgStatus holds the latest poll. forceUpdate is set by
        /// an axis change so that the next poll triggers a full Synchronize.
        /// </summary>
        uint[] Status = null;
        float[] bgStatus = null;
        bool forceUpdate = false;

        /// <summary>
        /// Replaces column 1 of each row with the right cell type before the worker starts. Rows
        /// 5–7 are made read-only and grey, so the user cannot edit them here.
        /// </summary>
        private void FormOpenLoop_Load(object sender, EventArgs e)
        {
            foreach (var l in dgvConfigLines)
                dgvConfig.Rows.Add(new object[] {l, ""});
            for (int i = 0; i < 4; i++)
            {
                DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell();
                dgvConfig[1, i] = checkBoxCell;
                dgvConfig[1, i].Value = false;
            }
            DataGridViewComboBoxCell cbmode = new DataGridViewComboBoxCell();
            cbmode.Items.AddRange(DriveModes);
            cbmode.Value = DriveModes[0];
            dgvConfig[1, 4] = cbmode;
            for (int i = 5; i < 8; i++)
            {
                DataGridViewComboBoxCell cb = new DataGridViewComboBoxCell();
                cb.Items.AddRange( new string[] {"Disable", "Active Low", "Active High"} );
                cb.Value = "Active Low";
                cb.FlatStyle = FlatStyle.Flat;
                dgvConfig[1, i] = cb;
                cb.ReadOnly = true;
                dgvConfig[0, i].Style.BackColor = Color.LightGray;
                dgvConfig[1, i].Style.BackColor = Color.LightGray;
            }
            bgPositionReader.RunWorkerAsync();
            StatusUpdatePeriod = 200;
            // The current size becomes the minimum, so the form can grow but not shrink.
            this.MinimumSize = new Size(this.Size.Width, this.Size.Height);
        }

        /// <summary>
        /// IsBusy only clears once the worker's completion has been handled on the UI thread, so
        /// the loop must pump messages with DoEvents; a plain wait would never end.
        /// </summary>
        private void FormOpenLoop_FormClosed(object sender, FormClosedEventArgs e)
        {
            StatusUpdatePeriod = 100000;
            bgPositionReader.CancelAsync();
            while (bgPositionReader.IsBusy)
                Application.DoEvents();

            if (this.Owner != null && !this.Owner.IsDisposed)
                // Damos el foco al form principal al cerrarnos
                this.Owner.Focus();
        }

        /// <summary>
        /// lapse counts milliseconds since the last full sync. Tracing it: a report at lapse 0
        /// carries progress 1 (sync), then 200, 400, 600 and 800 carry 0, and 800 + 200 reaches
        /// 1000 and resets to 0, so every fifth poll syncs. A null bgStatus (first run or a failed
        /// read) and forceUpdate also force a sync poll.
        /// </summary>
        private void bgPositionReader_DoWork(object sender, DoWorkEventArgs e)
        {
            int lapse = 0;
            while (!bgPositionReader.CancellationPending)                
            {
                System.Threading.Thread.Sleep(200);

                // While the controller is inactive, nothing is read or reported.
                if (!Form1.Xcd2Controller.IsActive())
                    continue;

                lock ("bgOpenLoopReader")
                {
                    if (bgStatus == null)
                        lapse = 0;
                    var varsList = new ushort[] { 9, 900, 904 };
                    // The three values become P[0] (shown as the position) and P[1], P[2] (status
                    // words) in ProgressChanged. A null result is passed on as well.
                    float[] p = Form1.Xcd2Controller.ReadVars(varsList);
                    bgStatus = p;
                    if (forceUpdate)
                    {
                        lapse = 0;
                        forceUpdate = false;
                    }
                    bgPositionReader.ReportProgress(lapse == 0 ? 1 : 0, p);
                }

                lapse += 200;
                if (lapse >= 1000)
                    lapse = 0;

            }
        }

        uint[] lastStatus = null;
        /// <summary>
        /// A null sample disables the position box and clears lastStatus, so the next good sample
        /// treats every status bit as changed and refreshes all indicators.
        /// </summary>
        private void bgPositionReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock ("bgOpenLoopReader")
            {
                float[] P = e.UserState as float[];

                if (P == null)
                {
                    txtFPos.Enabled = false;
                    lastStatus = null;
                    return;
                }
                txtFPos.Text = P[0].ToString(FeedFormat);
                txtFPos.Enabled = true;

                // Catch Status changes for actions and notifications
                uint[] aSt = new uint[2];
                // Copies 8 bytes from byte offset 4, which reinterprets the bits of P[1] and P[2]
                // as two uint status words rather than converting their values.
                System.Buffer.BlockCopy(P, 4, aSt, 0, 8);

                // XOR against the previous words leaves only the bits that changed. With no
                // previous sample, all bits count as changed.
                uint chgL = lastStatus == null ? UInt32.MaxValue : (aSt[0] ^ lastStatus[0]);
                uint chgH = lastStatus == null ? UInt32.MaxValue : (aSt[1] ^ lastStatus[1]);
                lastStatus = aSt;

                if ((chgL & 0x100) != 0) //Drive in open loop
                {
                    // When bit 0x100 clears, only the slider and text are reset to 0. No command
                    // is sent to the controller.
                    if ((aSt[0] & 0x100) == 0)
                    {
                        TrackBarOLC.Value = 0;
                        TextBoxOLC.Text = "0";
                    }
                }
                // An active switch shows red, an inactive one green.
                if ((chgH & 1) != 0) pictureBoxNL.Image = imageList1.Images[(aSt[1] & 1) != 0 ? 1 : 0];
                // The high word's bits 1, 2, 4 and 8 drive the negative limit, positive limit,
                // emergency and motor images, in that order.
                if ((chgH & 2) != 0) pictureBoxPL.Image = imageList1.Images[(aSt[1] & 2) != 0 ? 1 : 0];
                if ((chgH & 4) != 0) pictureBoxEmerg.Image = imageList1.Images[(aSt[1] & 4) != 0 ? 1 : 0];
                if ((chgH & 8) != 0) pictureBoxMNC.Image = imageList1.Images[(aSt[1] & 8) != 0 ? 1 : 0];

                if (e.ProgressPercentage == 1)
                {
                    Synchronize();
                }
            }
        }

        /// <summary>
        /// If the read fails, zeros are assumed, with one axis, and the grid is left untouched.
        /// </summary>
        private void Synchronize()
        {
            ConfVals = Form1.Xcd2Controller.ReadVars(ConfVars);
            if (ConfVals == null)
            {
                ConfVals = new float[ConfVars.Length];
                ConfVals[inAxes] = 1;       //Suponemos un único eje
            }
            else
            {
                uint[] cu = new uint[ConfVals.Length];
                System.Buffer.BlockCopy(ConfVals, 0, cu, 0, 4 * cu.Length);
                // The handler is detached while values are loaded, so these programmatic changes
                // do not reach WriteValues and get written straight back to the controller.
                dgvConfig.CellValueChanged -= dgvConfig_CellValueChanged;
                dgvConfig[1, 0].Value = (cu[iStatus] & 0x80000) != 0;
                dgvConfig[1, 1].Value = (cu[iStatus] & 0x40000) != 0;
                dgvConfig[1, 2].Value = (cu[iStatus] & 0x200000) != 0;
                dgvConfig[1, 3].Value = (cu[iFaultDisable] & 0x01) == 0;
                dgvConfig[1, 4].Value = (cu[iStatus] & 0x10000) != 0 ? this.DriveModes[0] : this.DriveModes[1] ;
                // j steps through 1, 2 and 4 for rows 5, 6 and 7. The disable bit wins over the
                // invert bit. For example, disable = 0 and invert = 2 show row 6 as "Active Low"
                // and rows 5 and 7 as "Active High".
                for (int i = 5, j = 1; i < 8; i++, j <<= 1)
                {
                    dgvConfig[1, i].Value =
                        (cu[iSafetyDisable] & j) != 0 ? "Disable" : (cu[iSafetyInvert] & j) != 0 ? "Active Low" : "Active High";
                }
                for (int i = 0; i < 4; i++)
                    if (cellEditActive.Updatable(dgvConfig, 1, 8 + i))
                        dgvConfig[1, 8 + i].Value = ConfVals[3 + i].ToString();
                // The motor indicator and its label are shown only while status bit 0x20000 is
                // set.
                pictureBoxMNC.Visible = labelMNC.Visible = (cu [iStatus] & 0x20000) != 0;
                dgvConfig.CellValueChanged += dgvConfig_CellValueChanged;
            }
            // A NaN or zero axis count is treated as one axis with axis 0 selected.
            if (Single.IsNaN(ConfVals [inAxes]) || ConfVals [inAxes] == 0)
            {
                ConfVals [inAxes] = 1;
                ConfVals [iAxis] = 0;
            }
            // The combo box is rebuilt with plain numbers only when the count differs. The handler
            // is detached so that rebuilding does not call SetCommAxis.
            if (cbAxis.Items.Count != ConfVals[inAxes])
            {
                cbAxis.SelectedIndexChanged -= new System.EventHandler(this.cbAxis_SelectedIndexChanged);
                cbAxis.Items.Clear();
                for (int i = 0; i < ConfVals[inAxes]; i++)
                    cbAxis.Items.Add(i.ToString());
                cbAxis.Enabled = ConfVals[inAxes] > 1;
                cbAxis.SelectedIndex = 0;
                cbAxis.SelectedIndexChanged += new System.EventHandler(this.cbAxis_SelectedIndexChanged);
            }
            // Selects the axis the controller reports, without triggering the handler.
            if (cbAxis.SelectedIndex != (int)ConfVals [iAxis])
            {
                cbAxis.SelectedIndexChanged -= new System.EventHandler(this.cbAxis_SelectedIndexChanged);
                cbAxis.SelectedIndex = (int)ConfVals [iAxis];
                cbAxis.SelectedIndexChanged += new System.EventHandler(this.cbAxis_SelectedIndexChanged);
            }
        }

        private void FormOpenLoop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "1")
            {
            }
            else if (e.KeyCode.ToString() == "2")
            {
            }
        }

        /// <summary>
        /// n is the grid row that changed. Rows 0, 1, 2 and 4 share the iStatus word, which is
        /// re-read so that bits the grid does not show are kept.
        /// </summary>
        private void WriteValues(int n)
        {
            if ((n >= 0 && n < 3) || n == 4)
            {
                var aRet = Form1.Xcd2Controller.ReadVars(new ushort[] { ConfVars[iStatus] });
                if (aRet != null)
                {
                    uint aVal = BitConverter.ToUInt32(BitConverter.GetBytes(aRet[0]), 0);
                    // Clears 0x10000, 0x40000, 0x80000, 0x200000 and the top bit before the grid's
                    // values are set back in.
                    aVal &= 0x7fd2ffff;
                    if (Convert.ToBoolean(dgvConfig[1, 0].FormattedValue)) aVal |= 0x80000;
                    if (Convert.ToBoolean(dgvConfig[1, 1].FormattedValue)) aVal |= 0x40000;
                    if (Convert.ToBoolean(dgvConfig[1, 2].FormattedValue)) aVal |= 0x200000;
                    if (dgvConfig[1, 4].Value.ToString() == DriveModes[0]) aVal |= 0x10000;
                    System.Buffer.BlockCopy(BitConverter.GetBytes(aVal), 0, ConfVals, iStatus * 4, 4);
                    // Both the variable number and the value (the float carrying the bits) are
                    // sent as doubles for the selected axis.
                    Form1.Xcd2Controller.Config((byte)ConfVals[iAxis], new double[] { ConfVars[iStatus], ConfVals[iStatus] });
                }
            }
            if (n == 3)
            {
                var aRet = Form1.Xcd2Controller.ReadVars(new ushort[] { ConfVars[iFaultDisable] });
                if (aRet != null)
                {
                    uint aVal = BitConverter.ToUInt32(BitConverter.GetBytes(aRet[0]), 0);
                    aVal &= 0xfffffffe;
                    // The grid shows "Temperature Fault" as enabled when bit 0 is clear, so a
                    // checked box clears the bit.
                    if (!Convert.ToBoolean(dgvConfig[1, 3].FormattedValue)) aVal |= 1;
                    System.Buffer.BlockCopy(BitConverter.GetBytes(aVal), 0, ConfVals, iFaultDisable * 4, 4);
                    Form1.Xcd2Controller.Config((byte)ConfVals[iAxis], new double[] { ConfVars[iFaultDisable], ConfVals[iFaultDisable] });
                }
            }
            // Both masks are rebuilt from all three rows. For example, "Disable", "Active Low" and
            // "Active High" give disable = 1 and invert = 2. The 8-byte copy fills the two
            // adjacent slots at iSafetyDisable and iSafetyInvert.
            if (n >= 5 && n < 8)
            {
                uint[] aVal = new uint[2];
                for (int i = 5, j = 1; i < 8; i++, j <<= 1)
                {
                    if (dgvConfig[1, i].Value.ToString() == "Disable")
                    {
                        aVal[0] |= (UInt32)j;
                    }
                    else if (dgvConfig[1, i].Value.ToString() == "Active Low")
                    {
                        aVal[1] |= (UInt32)j;
                    }
                }
                System.Buffer.BlockCopy(aVal, 0, ConfVals, (iSafetyDisable)*4, 8);
                Form1.Xcd2Controller.Config((byte)ConfVals[iAxis], new double[] { ConfVars[iSafetyDisable], ConfVals[iSafetyDisable] });
                Form1.Xcd2Controller.Config((byte)ConfVals[iAxis], new double[] { ConfVars[iSafetyInvert], ConfVals[iSafetyInvert] });
            }
            // Rows 8–11 map to ConfVars[3..6]. Text that does not parse as a float writes nothing.
            if (n >= iAxis)
            {
                float aVal;
                if (float.TryParse(Convert.ToString(dgvConfig[1, n].Value), out aVal))
                    Form1.Xcd2Controller.WriteVar(ConfVars[n-iAxis+iENR], aVal);
            }
        }

        /// <summary>
        /// Releases the edit tracking after the write, so polls can update the cell again.
        /// </summary>
        private void dgvConfig_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int i = e.RowIndex;
            WriteValues(i);
            cellEditActive.DeselectCell(false);
        }

        /// <summary>
        /// Checkbox and combo box rows are committed at once, so CellValueChanged fires on the
        /// click itself. Text rows 8 and up commit only when editing ends.
        /// </summary>
        private void dgvConfig_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvConfig.CurrentCell.RowIndex < iAxis)
            {
                dgvConfig.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The slider runs from -1000 to 1000 in tenths. 150 is clamped to 100 and puts the slider
        /// at 1000, and 12.34 truncates to 123.
        /// </summary>
        private void ProcessOLC(float V)
        {
            if (V > 100)
                V = 100;
            if (V < -100)
                V = -100;
            TextBoxOLC.Text = V.ToString();
            TrackBarOLC.Value = (int)(V * 10);
            Form1.Xcd2Controller.OpenLoop(V);
        }

        private void TextBoxOLC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, '+', '-', '.' and control keys get through. Enter parses the text, and
            // text that fails to parse sends 0.
            e.Handled = !char.IsDigit(e.KeyChar) & e.KeyChar != '+' & e.KeyChar != '-'
                    & e.KeyChar != '.' & !char.IsControl(e.KeyChar);
            if (e.KeyChar.ToString() == "\r")
            {
                try
                {
                    ProcessOLC(Convert.ToSingle(TextBoxOLC.Text));
                }
                catch
                {
                    ProcessOLC(0);
                }
            }
        }

        private void TrackBarOLC_Scroll(object sender, System.EventArgs e)
        {
            // Converts the slider's tenths to a command, so -250 sends -25.
            ProcessOLC(TrackBarOLC.Value / 10f);
        }

        private void ButtonZeroOLC_Click(object sender, System.EventArgs e)
        {
            ProcessOLC(0);
        }

        /// <summary>
        /// Runs Synchronize only on the change from no status to a non-null status.
        /// </summary>
        public void StatusChanged(uint[] aStatus)
        {
            if (aStatus != null)
            {
                if (Status == null)
                {
                    Synchronize();
                }                
            }
            Status = aStatus;
        }

        /// <summary>
        /// Switches the communication axis and sets forceUpdate, so the next poll reloads that
        /// axis's configuration.
        /// </summary>
        private void cbAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConfVals[iAxis] = cbAxis.SelectedIndex;
            Form1.Xcd2Controller.SetCommAxis((int)ConfVals [iAxis]);
            forceUpdate = true;
        }

        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            cellEditActive.DeselectCell(true);
        }

        private void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Records which cell is being edited, so Synchronize skips it until CellEndEdit
            // releases it.
            cellEditActive.SelectNewCell((dgv)sender, e.ColumnIndex, e.RowIndex);
        }
    }
}
