using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace XCD_NanoCommander
{
    /// <summary>
    /// A grid of named values: Build makes one row per descriptor, the name in column 0 and the
    /// value in column 1, and each row is found by its descriptor's tag. Float rows are text
    /// cells, flag rows check boxes and list rows combo boxes. Without Build it is a plain grid.
    /// </summary>
    public class dgv : DataGridView
    {
        public abstract class RowDesc
        {
            public string Name;
            public int Columns;
            public int Tag;

            protected RowDesc(string name, int columns, int tag)
            {
                Name = name;
                Columns = columns;
                Tag = tag;
            }

            public abstract object Default { get; }
            public abstract DataGridViewCell NewCell();
            public abstract object Value(object cell);
        }

        public class RowDescFloat : RowDesc
        {
            string Format;
            float DefaultValue;

            public RowDescFloat(string name, int columns, int tag, string format, float defaultValue) : base(name, columns, tag)
            {
                Format = format;
                DefaultValue = defaultValue;
            }

            public override object Default { get { return DefaultValue; } }

            public override DataGridViewCell NewCell()
            {
                var cell = new DataGridViewTextBoxCell { ValueType = typeof(float) };
                cell.Style.Format = Format;
                return cell;
            }

            public override object Value(object cell)
            {
                float value;
                return cell is float ? cell : float.TryParse(Convert.ToString(cell), out value) ? value : float.NaN;
            }
        }

        public class RowDescFlag : RowDesc
        {
            bool DefaultValue;

            public RowDescFlag(string name, int columns, int tag, bool defaultValue) : base(name, columns, tag)
            {
                DefaultValue = defaultValue;
            }

            public override object Default { get { return DefaultValue; } }
            public override DataGridViewCell NewCell() { return new DataGridViewCheckBoxCell(); }
            public override object Value(object cell) { return cell is bool && (bool)cell; }
        }

        public class RowDescList : RowDesc
        {
            public string[] Items;
            public object[] Values;
            string DefaultValue;

            public RowDescList(string name, int columns, int tag, string[] items, object[] values, string defaultValue) : base(name, columns, tag)
            {
                Items = items;
                Values = values;
                DefaultValue = defaultValue;
            }

            public override object Default { get { return DefaultValue; } }

            public override DataGridViewCell NewCell()
            {
                var cell = new DataGridViewComboBoxCell();
                cell.Items.AddRange(Items);
                return cell;
            }

            public override object Value(object cell) { return Convert.ToString(cell); }
        }

        public DataTable Tbl = new DataTable();
        RowDesc[] Descs = new RowDesc[0];

        public dgv()
        {
            // Check boxes and combo boxes report their change at once, not when the cell is left.
            CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (IsCurrentCellDirty && !(CurrentCell is DataGridViewTextBoxCell))
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            // Mono's grid never raises CurrentCellDirtyStateChanged: a check box commits on its click.
            CellContentClick += (s, e) =>
            {
                if (CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode)
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
        }

        DataRow addedRow;

        /// <summary>
        /// Bound to a table, Mono's grid adds two rows when its new row is entered, commits the first
        /// one blank, and shows a stale row for each row it commits. So entering the new row adds
        /// nothing; an edit begun there adds a row to the table, which the table's handlers give its
        /// defaults, and edits that row. A click there adds the row, which typing or a second click
        /// edits. A row so added and left unedited goes again.
        /// </summary>
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            if (!(DataSource is DataTable))
                base.OnUserAddedRow(e);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // The binding has no item for the new row and would take the current cell to its last
            // item, so it is there first.
            if (DataSource is DataTable && rowIndex > 0 && rowIndex == NewRowIndex)
                BindingContext[DataSource, DataMember].Position = rowIndex - 1;
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        public override bool BeginEdit(bool selectAll)
        {
            var table = DataSource as DataTable;
            if (table != null && CurrentCell != null && CurrentCell.RowIndex == NewRowIndex)
            {
                int column = CurrentCell.ColumnIndex;
                DataRow row = table.NewRow();
                table.Rows.Add(row);
                CurrentCell = this[column, NewRowIndex - 1];
                addedRow = row;
                if (MouseButtons != MouseButtons.None)
                    return false;
            }
            return base.BeginEdit(selectAll);
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            addedRow = null;
            base.OnCellEndEdit(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            DataRow row = addedRow;
            var current = CurrentCell == null ? null : CurrentCell.OwningRow.DataBoundItem as DataRowView;
            if (row != null && IsHandleCreated && (current == null || current.Row != row))
            {
                addedRow = null;
                BeginInvoke((Action)(() => { if (row.RowState != DataRowState.Detached) row.Table.Rows.Remove(row); }));
            }
        }

        object editedValue;
        string editedText;

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            editedValue = this[e.ColumnIndex, e.RowIndex].Value;
            editedText = Convert.ToString(this[e.ColumnIndex, e.RowIndex].FormattedValue);
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// Mono's grid raises CellValueChanged at every commit of an edit, also of the value the cell
        /// already holds, and commits the text the cell showed, which may be rounded. Such a commit
        /// is no change, and the cell keeps its value.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (IsCurrentCellInEditMode && CurrentCell.ColumnIndex == e.ColumnIndex && CurrentCell.RowIndex == e.RowIndex)
            {
                if (Equals(CurrentCell.Value, editedValue))
                    return;
                if (Convert.ToString(CurrentCell.EditedFormattedValue) == editedText)
                {
                    CurrentCell.Value = editedValue;
                    return;
                }
                editedValue = CurrentCell.Value;
                editedText = Convert.ToString(CurrentCell.EditedFormattedValue);
            }
            base.OnCellValueChanged(e);
        }

        public void Build(RowDesc[] descs)
        {
            Descs = descs;
            if (Tbl.Columns.Count == 0)
            {
                Tbl.Columns.Add("Name", typeof(string));
                for (int col = 0; col < descs.Max(d => d.Columns); col++)
                    Tbl.Columns.Add("Value" + col, typeof(object));
            }
            Tbl.Rows.Clear();
            foreach (RowDesc d in descs)
                Tbl.Rows.Add(new object[] { d.Name }.Concat(Enumerable.Repeat(d.Default, Tbl.Columns.Count - 1)).ToArray());
            DataSource = Tbl;
            Columns[0].ReadOnly = true;
            for (int row = 0; row < descs.Length; row++)
                for (int col = 1; col < Tbl.Columns.Count; col++)
                {
                    this[col, row] = descs[row].NewCell();
                    this[col, row].Value = descs[row].Default;
                }
        }

        int RowByTag(int tag)
        {
            return Array.FindIndex(Descs, d => d.Tag == tag);
        }

        public int TagByRow(int row)
        {
            return Descs[row].Tag;
        }

        public object ValueByTag(int tag)
        {
            return ValueByTag(tag, 0);
        }

        public object ValueByTag(int tag, int column)
        {
            int row = RowByTag(tag);
            return Descs[row].Value(this[1 + column, row].Value);
        }

        /// <summary>
        /// The index of a list row's value in its list, below 0 when it has none.
        /// </summary>
        public int IntValueByTag(int tag)
        {
            var desc = Descs[RowByTag(tag)] as RowDescList;
            return desc == null ? -1 : Array.IndexOf(desc.Values ?? desc.Items, ValueByTag(tag));
        }

        public void SetValueByTag(int tag, object value)
        {
            int row = RowByTag(tag);
            if (row >= 0)
                this[1, row].Value = value;
        }
    }
}
