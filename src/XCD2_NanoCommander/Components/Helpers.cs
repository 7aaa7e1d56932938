/*
 * Provides an owner-drawn combo box whose ComboBoxItem entries carry their own text colour and
 * font style. It also provides a Biquad grid for editing one second-order filter stage, and
 * CellEditActive, which highlights one editable text cell of such a grid. Biquad rebuilds its rows
 * from the descriptor set chosen by the type cell, turns the shown parameters into five
 * coefficients with GetBqFactors, and recovers parameters from coefficients with SetBqFactors.
 * While it rebuilds or writes cells it detaches its own CellValueChanged handler, so that only
 * user edits are forwarded through bqCellValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace XCD2_NanoCommander.Components
{
    public class ColorComboBox : ComboBox {
        public ColorComboBox()
        {
            InitializeComponent();

            // Owner drawing hands the painting of every entry to OnDrawItem.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e) {
            // An index of -1 arrives when there is no item to draw, so nothing is painted. Every
            // item must be a ComboBoxItem, or the cast below throws.
            if (e.Index >= Items.Count || e.Index < 0)
                return;

            ComboBoxItem Item = (ComboBoxItem)Items[e.Index];
            // Selected entries get a light grey background instead of the control's own colour.
            using (Brush back = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? Color.LightGray : BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);

            // The item's style is applied to the control's font, and the text is drawn from the
            // top-left corner of the item bounds.
            using (Font textFont = new Font(Font, Item.Style))
            using (Brush textBrush = new SolidBrush(Item.ForeColor))
                e.Graphics.DrawString(Item.Text, textFont, textBrush, e.Bounds.X, e.Bounds.Y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }

    public class ComboBoxItem
    {
        public ComboBoxItem()
        { }

        public ComboBoxItem(string Text, object Value)
        {
            text = Text;
            val = Value;
        }

        public ComboBoxItem(string Text, object Value, Color Color, FontStyle style)
        {
            text = Text;
            val = Value;
            foreColor = Color;
            FFontStyle = style;
        }

        private object val;
        private string text = "";
        private Color foreColor = Color.Black;
        FontStyle FFontStyle = FontStyle.Regular;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public object Value
        {
            get { return val; }
            set { val = value; }
        }
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }
        public FontStyle Style
        {
            get { return FFontStyle; }
            set { FFontStyle = value; }
        }

        /// <summary>
        /// ComboBox shows objects through ToString, so this text is what appears for the item.
        /// </summary>
        public override string ToString() {
            return text;
        }
    }
}

namespace XCD_NanoCommander
{
    public class Biquad : dgv
    {
        public Biquad() {
            InitializeComponent();
        }

        public string GetBqType() {
            return (string)ValueByTag(bqType, 0);
        }

        /// <summary>
        /// Rebuilds all rows for the named type. The handler is detached first, so the clearing,
        /// the rebuild and the type write raise no bqCellValueChanged. The position of the name in
        /// bqTypes picks the descriptor set in dscAll, so the two arrays must keep the same order.
        /// An unknown name leaves the grid empty.
        /// </summary>
        public void SetBqType(string Type) {
            CellValueChanged -= dgv_CellValueChanged;
            Tbl.Rows.Clear();

            int Ind = Array.IndexOf(bqTypes, Type);
            if (Ind < 0)
                return;
            Build(dscAll[Ind]);
            SetValueByTag(bqType, Type);
            CellValueChanged += dgv_CellValueChanged;
        }

        /// <summary>
        /// Rebuilds the rows for whatever the type cell currently holds.
        /// </summary>
        public void SetBqType() {
            SetBqType((string)ValueByTag(bqType));
        }

        public bool GetEnable() {
            return (bool)ValueByTag(bqEnable);
        }

        private bool ValidFloat(float V) {
            return !float.IsInfinity(V) && !float.IsNaN(V);
        }

        /// <summary>
        /// Writes five coefficients into rowVals[bqInd] through rowVals[bqInd + 4], in the order
        /// A1, A2, B0, B1, B2 used by the Native rows. Period is in milliseconds and becomes
        /// seconds through the factor 0.001. The case number is the type's position in bqTypes. In
        /// the three computed cases, a parameter that is NaN or infinite, or a cell that can't be
        /// cast to float, leaves the slots with their previous values.
        /// </summary>
        public void GetBqFactors(ref float[] rowVals, int bqInd, float Period) {
            int Ind = IntValueByTag(bqType);
            if (Ind < 0)
                return;

            switch (Ind)
            {
                case 0: // Low-pass
                    try {
                        float Bw = (float)ValueByTag(bqBandwidth);
                        float Damping = (float)ValueByTag(bqDamping);
                        if (ValidFloat(Bw) && ValidFloat(Damping)) {
                            // Example: Bw 700, Period 0.1 and Damping 0.7 give Omega 0.4398, a0
                            // 5.425 and coefficients -1.4034, 0.5460, 0.0357, 0.0713, 0.0357. The
                            // numerator sum 0.1426 equals 1 plus the denominator terms, so the
                            // gain at DC is 1.
                            float Omega = (float)(2.0 * Math.PI * Bw * Period * 0.001);
                            float a0 = 4.0f + 4 * Damping * Omega + Omega * Omega;
                            rowVals[bqInd + 0] = (-8.0f + 2.0f * Omega * Omega) / a0;
                            rowVals[bqInd + 1] = (4.0f - 4.0f * Damping * Omega + Omega * Omega) / a0;
                            rowVals[bqInd + 2] = (Omega * Omega) / a0;
                            rowVals[bqInd + 3] = (2.0f * Omega * Omega) / a0;
                            rowVals[bqInd + 4] = (Omega * Omega) / a0;
                        }
                    }
                    catch { }
                    break;

                case 1: // Notch
                    try {
                        float Resonance = (float)ValueByTag(bqResonance);
                        float Width = (float)ValueByTag(bqWidth);
                        float Attenuation = (float)ValueByTag(bqAttenuation);
                        if (ValidFloat(Resonance) && ValidFloat(Width) && ValidFloat(Attenuation)) {
                            float TS = Period * 0.001f;
                            // Q is Resonance over Width. Numerator and denominator share W0 and
                            // differ only in their middle terms, where the denominator's term
                            // carries the Attenuation factor, so both sums still match and the DC
                            // gain stays 1.
                            float Q = Resonance / Width;
                            float W0 = (float)(2.0 * Math.PI * Resonance * TS);
                            float a0 = 4.0f + 2.0f * Attenuation / Q * W0 + W0 * W0;
                            rowVals[bqInd + 0] = (-8.0f + 2.0f * W0 * W0) / a0;
                            rowVals[bqInd + 1] = (4.0f - 2.0f * Attenuation / Q * W0 + W0 * W0) / a0;
                            rowVals[bqInd + 2] = (4.0f + 2.0f / Q * W0 + W0 * W0) / a0;
                            rowVals[bqInd + 3] = (-8.0f + 2.0f * W0 * W0) / a0;
                            rowVals[bqInd + 4] = (4.0f - 2.0f / Q * W0 + W0 * W0) / a0;
                        }
                    }
                    catch { }
                    break;

                case 2: // Pole-zero
                    try {
                        float PoleF = (float)ValueByTag(bqPoleFreq);
                        float PoleZ = (float)ValueByTag(bqPoleDamp);
                        float ZeroF = (float)ValueByTag(bqZeroFreq);
                        float ZeroZ = (float)ValueByTag(bqZeroDamp);
                        if (ValidFloat(PoleF) && ValidFloat(PoleZ) && ValidFloat(ZeroF) && ValidFloat(ZeroZ)) {
                            float TS = Period * 0.001f;
                            float p0 = (float)(2.0 * Math.PI * PoleF * TS);
                            float z0 = (float)(2.0 * Math.PI * ZeroF * TS);
                            // k0 scales the numerator so that its DC sum equals the denominator's,
                            // giving unity gain at DC.
                            float k0 = p0 * p0 / (z0 * z0);
                            float a0 = 4.0f + 4 * PoleZ * p0 + p0 * p0;
                            rowVals[bqInd + 0] = (-8.0f + 2.0f * p0 * p0) / a0;
                            rowVals[bqInd + 1] = (4.0f - 4.0f * PoleZ * p0 + p0 * p0) / a0;
                            rowVals[bqInd + 2] = (4.0f + 4 * ZeroZ * z0 + z0 * z0) / a0 * k0;
                            rowVals[bqInd + 3] = (-8.0f + 2.0f * z0 * z0) / a0 * k0;
                            rowVals[bqInd + 4] = (4.0f - 4.0f * ZeroZ * z0 + z0 * z0) / a0 * k0;
                        }
                    }
                    catch { }
                    break;

                case 3: // Native
                    for (int I = 0; I < 5; I++) {
                        // Copies the rows tagged 41 to 45 in order, which relies on those tags
                        // being consecutive.
                        rowVals[bqInd + I] = (float)ValueByTag(bqA1 + I);
                    }
                    break;
            }
        }

        /// <summary>
        /// Inverse of GetBqFactors: recovers the parameter cells of the current type from the five
        /// slots. The locals a0, a1, a2, b0 and b2 hold slots 0 to 4, that is A1, A2, B0, B1 and
        /// B2.
        /// </summary>
        public void SetBqFactors(float[] rowVals, int bqInd, float Period) {
            CellValueChanged -= dgv_CellValueChanged;
            int Ind = IntValueByTag(bqType);
            if (Ind < 0)
                return;

            CellValueChanged -= dgv_CellValueChanged;
            float Eps = 0.000001f;
            float a0 = rowVals[bqInd + 0];
            float a1 = rowVals[bqInd + 1];
            float a2 = rowVals[bqInd + 2];
            float b0 = rowVals[bqInd + 3];
            float b2 = rowVals[bqInd + 4];
            float TS = Period * 0.001f;
            // Every coefficient set that GetBqFactors computes has unity DC gain, 1 + A1 + A2 = B0
            // + B1 + B2. A mismatch beyond Eps therefore means the slots don't come from one of
            // those forms.
            bool Valid = Math.Abs((1 + a0 + a1) - (a2 + b0 + b2)) < Eps;

            switch (Ind) {
                case 0: // Low-pass
                    // The low-pass form needs B0 = B2, B0 = B1 / 2 and B1 nonzero.
                    if (Math.Abs(a2 - b2) > Eps)
                        Valid = false;
                    if (Math.Abs(a2 - b0 / 2) > Eps)
                        Valid = false;
                    if (b0 == 0)
                        Valid = false;

                    float F0 = float.NaN;
                    float P0 = float.NaN;
                    if (Valid) {
                        // T2 works out to 4 over Omega squared, so K0 is Omega again and the
                        // bandwidth follows from it, while P0 reduces to the damping ratio. For
                        // the example slots, T2 is about 20.68, K0 is 0.4398 and F0 is 700.
                        float T2 = 1 - a0 / b0;
                        Valid = T2 > 0;
                        if (Valid) {
                            float K0 = (float)(2.0 / Math.Sqrt(T2));
                            P0 = (float)((4.0 / K0 - (a1 - a0 / 2) / b0 * K0) / 2.0);
                            F0 = (float)(K0 / TS / 2.0 / Math.PI);
                        }
                    }

                    float Bw = (float)ValueByTag(bqBandwidth);
                    float Damping = (float)ValueByTag(bqDamping);
                    // The cells get the recovered values when the slots fit. When they don't fit
                    // but the cells hold finite numbers, the cells are overwritten with NaN, and
                    // GetBqFactors then leaves the slots untouched. Cells that are already
                    // non-finite are left as they are.
                    if (Valid || (ValidFloat(Bw) && ValidFloat(Damping))) {
                        SetValueByTag(bqBandwidth, F0);
                        SetValueByTag(bqDamping, P0);
                    }
                    break;

                case 1: // Notch
                    float Res = float.NaN;
                    float Wi = float.NaN;
                    float Attn = float.NaN;
                    if (Valid)
                    {
                        // For the notch form, Diff and SumD both equal 16 over the normalising a0,
                        // so they must match. Afterwards Diff holds that a0 itself.
                        float Diff = a2 + b2 - b0;
                        float SumD = 1 + a1 - a0;
                        Valid = Math.Abs(Diff) >= Eps && Math.Abs(Diff - SumD) <= Eps;
                        if (Valid)
                        {
                            Diff = 1 / Diff * 16;
                            // a0 times A1 plus 8 equals 2 W0 squared, so the square root of half
                            // of it is W0, from which the resonance in hertz follows. SumD_1 is 4
                            // W0 / Q, which gives back Width = Resonance / Q and the Attenuation.
                            float SumN = a0 * Diff + 8;
                            Valid = SumN >= Eps;
                            if (Valid)
                            {
                                SumN = (float)Math.Sqrt(SumN / 2);
                                float SumD_1 = (a2 - b2) * Diff;
                                Res = (float)(SumN / TS / 2.0 / Math.PI);
                                Wi = Res * SumD_1 / SumN / 4;
                                Attn = (1 - a1) * Diff / SumD_1; 
                            }

                        }
                    }

                    float Resonance = (float)ValueByTag(bqResonance);
                    float Width = (float)ValueByTag(bqWidth);
                    float Attenuation = (float)ValueByTag(bqAttenuation);
                    if (Valid || (ValidFloat(Resonance) && ValidFloat(Width) && ValidFloat(Attenuation))) {
                        SetValueByTag(bqResonance, Res);
                        SetValueByTag(bqWidth, Wi);
                        SetValueByTag(bqAttenuation, Attn);
                    }
                    break;

                case 2: // Pole-zero
                    float PoleF = float.NaN;
                    float PoleZ = float.NaN;
                    float ZeroF = float.NaN;
                    float ZeroZ = float.NaN;
                    if (Valid) {
                        // Here SumD is 16 over a0 and Diff is 16 k0 over a0. After the inversion
                        // SumD holds a0, SumN becomes p0, and Diff becomes z0, taken from p0
                        // squared over k0. The two damping ratios then follow from the middle
                        // terms.
                        float Diff = a2 + b2 - b0;
                        float SumD = 1 + a1 - a0;
                        Valid = Math.Abs(SumD) >= Eps;
                        if (Valid)
                        {
                            SumD = 1 / SumD * 16;
                            float SumN = a0 * SumD + 8;
                            Valid = SumN >= Eps;
                            if (Valid) {
                                SumN = (float)Math.Sqrt(SumN / 2);
                                Diff *= SumD;
                                Valid = Diff >= Eps;
                                if (Valid) {
                                    Diff = (float)Math.Sqrt(16 * SumN * SumN / Diff);
                                    PoleF = SumN / TS / 2.0f / (float)Math.PI;
                                    ZeroF = Diff / TS / 2.0f / (float)Math.PI;
                                    PoleZ = (1 - a1) * SumD / 8 / SumN;
                                    ZeroZ = (a2 - b2) * SumD * Diff / 8 / (SumN * SumN);
                                }
                            }
                        }
                    }

                    float PoleFrequency = (float)ValueByTag(bqPoleFreq);
                    float PoleDamping = (float)ValueByTag(bqPoleDamp);
                    float ZeroFrequency = (float)ValueByTag(bqZeroFreq);
                    float ZeroDamping = (float)ValueByTag(bqZeroDamp);
                    // Same write-back rule as the low-pass case.
                    if (Valid || (ValidFloat(PoleFrequency) && ValidFloat(PoleDamping) && ValidFloat(ZeroFrequency) && ValidFloat(ZeroDamping))) {
                        SetValueByTag(bqPoleFreq, PoleF);
                        SetValueByTag(bqPoleDamp, PoleZ);
                        SetValueByTag(bqZeroFreq, ZeroF);
                        SetValueByTag(bqZeroDamp, ZeroZ);
                    }
                    break;

                case 3: // Native
                    for (int I = 0; I < 5; I++) {
                        // Native copies the slots verbatim, with no check.
                        SetValueByTag(bqA1 + I, rowVals[bqInd + I]);
                    }
                    break;
            }
            // Re-attached only after all writes, so the recovered values raise no
            // bqCellValueChanged.
            CellValueChanged += dgv_CellValueChanged;
        }

        /// <summary>
        /// Writes the Enable cell with the handler detached; the inner overload re-attaches it when
        /// it is done.
        /// </summary>
        public void SetBqFactors(float[] rowVals, int bqInd, float Period, bool Enable) {
            CellValueChanged -= dgv_CellValueChanged;
            SetValueByTag(bqEnable, Enable);
            SetBqFactors(rowVals, bqInd, Period);
        }

        /// <summary>
        /// Raised without a null check, so a subscriber must exist whenever the handler is attached
        /// and a cell changes.
        /// </summary>
        public event DataGridViewCellEventHandler bqCellValueChanged;
        void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Mono's grid breaks when the rows are rebuilt during its commit of the type cell, so a
            // type change is handled once the commit is over.
            if (TagByRow(e.RowIndex) == bqType)
                BeginInvoke((Action)(() => { CurrentCell = null; bqCellValueChanged(this, e); }));
            else
                bqCellValueChanged(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Order matters: the index of a name selects its entry in dscAll and the case in
        /// GetBqFactors and SetBqFactors.
        /// </summary>
        static string[] bqTypes = { "Low-Pass", "Notch", "Full Biquad", "Native" };
        /// <summary>
        /// Row tags, grouped by tens: 1 and 2 are shared by every type, then 11-12 low-pass, 21-23
        /// notch, 31-34 pole-zero and 41-45 Native.
        /// </summary>
        public const int bqEnable = 1;
        public const int bqType = 2;
        public const int bqBandwidth = 11;
        public const int bqDamping = 12;
        public const int bqResonance = 21;
        public const int bqWidth = 22;
        public const int bqAttenuation = 23;
        public const int bqPoleFreq = 31;
        public const int bqPoleDamp = 32;
        public const int bqZeroFreq = 33;
        public const int bqZeroDamp = 34;
        public const int bqA1 = 41;
        public const int bqA2 = 42;
        public const int bqB0 = 43;
        public const int bqB1 = 44;
        public const int bqB2 = 45;
        /// <summary>
        /// One row set per bqTypes entry, in the same order. Each set starts with the shared Enable
        /// and Type rows, followed by that type's parameters.
        /// </summary>
        static dgv.RowDesc[][] dscAll = { new dgv.RowDesc[]
        {
            new dgv.RowDescFlag("Enable", 1, bqEnable, false),
            new dgv.RowDescList("Type", 1, bqType, bqTypes, null, bqTypes[0]),
            new dgv.RowDescFloat("Bandwidth (Hz)", 1, bqBandwidth, "F1", 700),
            new dgv.RowDescFloat("Damping ratio", 1, bqDamping, "F3", 0.7f)
        },
        new dgv.RowDesc[]
        {
            new dgv.RowDescFlag("Enable", 1, bqEnable, false),
            new dgv.RowDescList("Type", 1, bqType, bqTypes, null, bqTypes[0]),
            new dgv.RowDescFloat("Resonance (Hz)", 1, bqResonance, "F1", 700),
            new dgv.RowDescFloat("Width (Hz)", 1, bqWidth, "F1", 0.7f),
            new dgv.RowDescFloat("Attenuation", 1, bqAttenuation, "F2", 0.7f)
        },
        new dgv.RowDesc[]
        {
            new dgv.RowDescFlag("Enable", 1, bqEnable, false),
            new dgv.RowDescList("Type", 1, bqType, bqTypes, null, bqTypes[0]),
            new dgv.RowDescFloat("Pole Frequency (Hz)", 1, bqPoleFreq, "F1", 700),
            new dgv.RowDescFloat("Pole Damping", 1, bqPoleDamp, "F3", 0.7f),
            new dgv.RowDescFloat("Zero Frequency (Hz)", 1, bqZeroFreq, "F1", 700),
            new dgv.RowDescFloat("Zero Damping", 1, bqZeroDamp, "F3", 0.7f)
        },
        new dgv.RowDesc[]
        {
            new dgv.RowDescFlag("Enable", 1, bqEnable, false),
            new dgv.RowDescList("Type", 1, bqType, bqTypes, null, bqTypes[0]),
            new dgv.RowDescFloat("A1", 1, bqA1, null, 700),
            new dgv.RowDescFloat("A2", 1, bqA2, null, 0.7f),
            new dgv.RowDescFloat("B0", 1, bqB0, null, 700),
            new dgv.RowDescFloat("B1", 1, bqB1, null, 700),
            new dgv.RowDescFloat("B2", 1, bqB2, null, 700)
        }
        };
    }

    /// <summary>
    /// Tracks at most one highlighted cell across grids.
    /// </summary>
    class CellEditActive {
        public dgv Table = null;

        public int ColumnIndex;
        public int RowIndex;
        public DataGridViewCell Cell;

        /// <summary>
        /// The previous cell is restored first without moving the current cell. The new cell is
        /// tracked and painted light green only if it edits through a text box; otherwise nothing
        /// stays tracked.
        /// </summary>
        public void SelectNewCell(dgv table, int column, int row) {
            DeselectCell(true);
            if (table.Rows[row].Cells[column].EditType != null) {
                if (table.Rows[row].Cells[column].EditType.Name == "DataGridViewTextBoxEditingControl") {
                    Table = table;
                    ColumnIndex = column;
                    RowIndex = row;
                    Cell = Table.Rows[RowIndex].Cells[ColumnIndex];
                    Cell.Style.BackColor = Color.LightGreen;
                }
            }
        }

        public void DeselectCell(bool restoreOnly = false) {
            if (Cell != null) {
                Cell.Style.BackColor = Color.White;
                // Mono's grid commits again when the current cell moves during its commit, and
                // raises CellValueChanged that calls back here: the move waits until it is over.
                dgv table = Table;
                // The grid is copied to a local because Table is cleared below, before the
                // deferred move runs. The move sends the current cell to the first column of the
                // first row.
                if (!restoreOnly)
                    table.BeginInvoke((Action)(() => table.CurrentCell = table.Rows[0].Cells[0]));
            }
            Table = null;
            Cell = null;
            ColumnIndex = 0;
            RowIndex = 0;
        }

        /// <summary>
        /// True when the given grid, column or row differs from the tracked one.
        /// </summary>
        internal bool Updatable(dgv table, int column, int row) {
            return Table != table || ColumnIndex != column || RowIndex != row;
        }
    }
}
