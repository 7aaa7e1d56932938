namespace XCD2_NanoCommander
{
    partial class FormWatchWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RtVar1 = new System.Windows.Forms.ComboBox();
            this.tbScaling1 = new System.Windows.Forms.TextBox();
            this.RtAxis1 = new System.Windows.Forms.NumericUpDown();
            this.RtAxis2 = new System.Windows.Forms.NumericUpDown();
            this.RtVar2 = new System.Windows.Forms.ComboBox();
            this.tbScaling2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbLog = new System.Windows.Forms.CheckBox();
            this.WatchAxis3 = new System.Windows.Forms.NumericUpDown();
            this.WatchVarValue2 = new System.Windows.Forms.TextBox();
            this.WatchVar2 = new System.Windows.Forms.ComboBox();
            this.WatchAxis2 = new System.Windows.Forms.NumericUpDown();
            this.WatchVar3 = new System.Windows.Forms.ComboBox();
            this.WatchVarValue3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.WatchAxis1 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.WatchVarValue0 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.WatchVar0 = new System.Windows.Forms.ComboBox();
            this.WatchAxis0 = new System.Windows.Forms.NumericUpDown();
            this.WatchVar1 = new System.Windows.Forms.ComboBox();
            this.WatchVarValue1 = new System.Windows.Forms.TextBox();
            this.BgWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.RtAxis1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RtAxis2)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis0)).BeginInit();
            this.SuspendLayout();
            // 
            // RtVar1
            // 
            this.RtVar1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.RtVar1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.RtVar1.FormattingEnabled = true;
            this.RtVar1.Location = new System.Drawing.Point(70, 43);
            this.RtVar1.Name = "RtVar1";
            this.RtVar1.Size = new System.Drawing.Size(100, 24);
            this.RtVar1.TabIndex = 2;
            this.RtVar1.DropDown += new System.EventHandler(this.WatchVar0_DropDown);
            this.RtVar1.SelectedIndexChanged += new System.EventHandler(this.RtMonitor1_Changed);
            this.RtVar1.DropDownClosed += new System.EventHandler(this.WatchVar0_DropDownClosed);
            // 
            // tbScaling1
            // 
            this.tbScaling1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbScaling1.Location = new System.Drawing.Point(176, 43);
            this.tbScaling1.Name = "tbScaling1";
            this.tbScaling1.Size = new System.Drawing.Size(134, 23);
            this.tbScaling1.TabIndex = 3;
            this.tbScaling1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbScaling1_KeyPress);
            // 
            // RtAxis1
            // 
            this.RtAxis1.Enabled = false;
            this.RtAxis1.Location = new System.Drawing.Point(10, 43);
            this.RtAxis1.Name = "RtAxis1";
            this.RtAxis1.Size = new System.Drawing.Size(50, 23);
            this.RtAxis1.TabIndex = 1;
            this.RtAxis1.ValueChanged += new System.EventHandler(this.RtMonitor1_Changed);
            // 
            // RtAxis2
            // 
            this.RtAxis2.Enabled = false;
            this.RtAxis2.Location = new System.Drawing.Point(10, 73);
            this.RtAxis2.Name = "RtAxis2";
            this.RtAxis2.Size = new System.Drawing.Size(50, 23);
            this.RtAxis2.TabIndex = 4;
            this.RtAxis2.ValueChanged += new System.EventHandler(this.RtMonitor2_Changed);
            // 
            // RtVar2
            // 
            this.RtVar2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.RtVar2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.RtVar2.FormattingEnabled = true;
            this.RtVar2.Location = new System.Drawing.Point(70, 73);
            this.RtVar2.Name = "RtVar2";
            this.RtVar2.Size = new System.Drawing.Size(100, 24);
            this.RtVar2.TabIndex = 5;
            this.RtVar2.DropDown += new System.EventHandler(this.WatchVar0_DropDown);
            this.RtVar2.SelectedIndexChanged += new System.EventHandler(this.RtMonitor2_Changed);
            this.RtVar2.DropDownClosed += new System.EventHandler(this.WatchVar0_DropDownClosed);
            // 
            // tbScaling2
            // 
            this.tbScaling2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbScaling2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tbScaling2.Location = new System.Drawing.Point(176, 73);
            this.tbScaling2.Name = "tbScaling2";
            this.tbScaling2.Size = new System.Drawing.Size(134, 23);
            this.tbScaling2.TabIndex = 6;
            this.tbScaling2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbScaling2_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "Axis";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(73, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Variable";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(148, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = "Scalling";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.RtAxis2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbScaling1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.RtVar1);
            this.groupBox1.Controls.Add(this.RtAxis1);
            this.groupBox1.Controls.Add(this.RtVar2);
            this.groupBox1.Controls.Add(this.tbScaling2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(318, 113);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "RT Monitor";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.cbLog);
            this.groupBox2.Controls.Add(this.WatchAxis3);
            this.groupBox2.Controls.Add(this.WatchVarValue2);
            this.groupBox2.Controls.Add(this.WatchVar2);
            this.groupBox2.Controls.Add(this.WatchAxis2);
            this.groupBox2.Controls.Add(this.WatchVar3);
            this.groupBox2.Controls.Add(this.WatchVarValue3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.WatchAxis1);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.WatchVarValue0);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.WatchVar0);
            this.groupBox2.Controls.Add(this.WatchAxis0);
            this.groupBox2.Controls.Add(this.WatchVar1);
            this.groupBox2.Controls.Add(this.WatchVarValue1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.groupBox2.Location = new System.Drawing.Point(10, 127);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(318, 161);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Watch";
            // 
            // cbLog
            // 
            this.cbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLog.AutoSize = true;
            this.cbLog.Location = new System.Drawing.Point(259, 21);
            this.cbLog.Name = "cbLog";
            this.cbLog.Size = new System.Drawing.Size(51, 21);
            this.cbLog.TabIndex = 19;
            this.cbLog.Text = "Log";
            this.cbLog.UseVisualStyleBackColor = true;
            this.cbLog.CheckedChanged += new System.EventHandler(this.cbLog_CheckedChanged);
            // 
            // WatchAxis3
            // 
            this.WatchAxis3.Enabled = false;
            this.WatchAxis3.Location = new System.Drawing.Point(10, 129);
            this.WatchAxis3.Name = "WatchAxis3";
            this.WatchAxis3.Size = new System.Drawing.Size(50, 23);
            this.WatchAxis3.TabIndex = 16;
            this.WatchAxis3.ValueChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            // 
            // WatchVarValue2
            // 
            this.WatchVarValue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WatchVarValue2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.WatchVarValue2.Location = new System.Drawing.Point(176, 99);
            this.WatchVarValue2.Name = "WatchVarValue2";
            this.WatchVarValue2.Size = new System.Drawing.Size(134, 23);
            this.WatchVarValue2.TabIndex = 15;
            this.WatchVarValue2.Tag = "3";
            this.WatchVarValue2.Enter += new System.EventHandler(this.tbValueVarXXX_Enter);
            this.WatchVarValue2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValueVarXXX_KeyPress);
            this.WatchVarValue2.Leave += new System.EventHandler(this.tbValueVarXXX_Leave);
            // 
            // WatchVar2
            // 
            this.WatchVar2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.WatchVar2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.WatchVar2.FormattingEnabled = true;
            this.WatchVar2.Location = new System.Drawing.Point(70, 99);
            this.WatchVar2.Name = "WatchVar2";
            this.WatchVar2.Size = new System.Drawing.Size(100, 24);
            this.WatchVar2.TabIndex = 14;
            this.WatchVar2.DropDown += new System.EventHandler(this.WatchVar0_DropDown);
            this.WatchVar2.SelectedIndexChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            this.WatchVar2.DropDownClosed += new System.EventHandler(this.WatchVar0_DropDownClosed);
            // 
            // WatchAxis2
            // 
            this.WatchAxis2.Enabled = false;
            this.WatchAxis2.Location = new System.Drawing.Point(10, 99);
            this.WatchAxis2.Name = "WatchAxis2";
            this.WatchAxis2.Size = new System.Drawing.Size(50, 23);
            this.WatchAxis2.TabIndex = 13;
            this.WatchAxis2.ValueChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            // 
            // WatchVar3
            // 
            this.WatchVar3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.WatchVar3.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.WatchVar3.FormattingEnabled = true;
            this.WatchVar3.Location = new System.Drawing.Point(70, 129);
            this.WatchVar3.Name = "WatchVar3";
            this.WatchVar3.Size = new System.Drawing.Size(100, 24);
            this.WatchVar3.TabIndex = 17;
            this.WatchVar3.DropDown += new System.EventHandler(this.WatchVar0_DropDown);
            this.WatchVar3.SelectedIndexChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            this.WatchVar3.DropDownClosed += new System.EventHandler(this.WatchVar0_DropDownClosed);
            // 
            // WatchVarValue3
            // 
            this.WatchVarValue3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WatchVarValue3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.WatchVarValue3.Location = new System.Drawing.Point(176, 129);
            this.WatchVarValue3.Name = "WatchVarValue3";
            this.WatchVarValue3.Size = new System.Drawing.Size(134, 23);
            this.WatchVarValue3.TabIndex = 18;
            this.WatchVarValue3.Tag = "4";
            this.WatchVarValue3.Enter += new System.EventHandler(this.tbValueVarXXX_Enter);
            this.WatchVarValue3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValueVarXXX_KeyPress);
            this.WatchVarValue3.Leave += new System.EventHandler(this.tbValueVarXXX_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(173, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 17);
            this.label4.TabIndex = 9;
            this.label4.Text = "Value";
            // 
            // WatchAxis1
            // 
            this.WatchAxis1.Enabled = false;
            this.WatchAxis1.Location = new System.Drawing.Point(10, 73);
            this.WatchAxis1.Name = "WatchAxis1";
            this.WatchAxis1.Size = new System.Drawing.Size(50, 23);
            this.WatchAxis1.TabIndex = 10;
            this.WatchAxis1.ValueChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(67, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 17);
            this.label5.TabIndex = 8;
            this.label5.Text = "Variable";
            // 
            // WatchVarValue0
            // 
            this.WatchVarValue0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WatchVarValue0.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.WatchVarValue0.Location = new System.Drawing.Point(176, 43);
            this.WatchVarValue0.Name = "WatchVarValue0";
            this.WatchVarValue0.Size = new System.Drawing.Size(134, 23);
            this.WatchVarValue0.TabIndex = 9;
            this.WatchVarValue0.Tag = "1";
            this.WatchVarValue0.Enter += new System.EventHandler(this.tbValueVarXXX_Enter);
            this.WatchVarValue0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValueVarXXX_KeyPress);
            this.WatchVarValue0.Leave += new System.EventHandler(this.tbValueVarXXX_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 17);
            this.label6.TabIndex = 7;
            this.label6.Text = "Axis";
            // 
            // WatchVar0
            // 
            this.WatchVar0.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.WatchVar0.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.WatchVar0.FormattingEnabled = true;
            this.WatchVar0.Location = new System.Drawing.Point(70, 43);
            this.WatchVar0.Name = "WatchVar0";
            this.WatchVar0.Size = new System.Drawing.Size(100, 24);
            this.WatchVar0.TabIndex = 8;
            this.WatchVar0.DropDown += new System.EventHandler(this.WatchVar0_DropDown);
            this.WatchVar0.SelectedIndexChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            this.WatchVar0.DropDownClosed += new System.EventHandler(this.WatchVar0_DropDownClosed);
            // 
            // WatchAxis0
            // 
            this.WatchAxis0.Enabled = false;
            this.WatchAxis0.Location = new System.Drawing.Point(10, 43);
            this.WatchAxis0.Name = "WatchAxis0";
            this.WatchAxis0.Size = new System.Drawing.Size(50, 23);
            this.WatchAxis0.TabIndex = 7;
            this.WatchAxis0.ValueChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            // 
            // WatchVar1
            // 
            this.WatchVar1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.WatchVar1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.WatchVar1.FormattingEnabled = true;
            this.WatchVar1.Location = new System.Drawing.Point(70, 73);
            this.WatchVar1.Name = "WatchVar1";
            this.WatchVar1.Size = new System.Drawing.Size(100, 24);
            this.WatchVar1.TabIndex = 11;
            this.WatchVar1.DropDown += new System.EventHandler(this.WatchVar0_DropDown);
            this.WatchVar1.SelectedIndexChanged += new System.EventHandler(this.WatchVar_SelectedIndexChanged);
            this.WatchVar1.DropDownClosed += new System.EventHandler(this.WatchVar0_DropDownClosed);
            // 
            // WatchVarValue1
            // 
            this.WatchVarValue1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WatchVarValue1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.WatchVarValue1.Location = new System.Drawing.Point(176, 73);
            this.WatchVarValue1.Name = "WatchVarValue1";
            this.WatchVarValue1.Size = new System.Drawing.Size(134, 23);
            this.WatchVarValue1.TabIndex = 12;
            this.WatchVarValue1.Tag = "2";
            this.WatchVarValue1.Enter += new System.EventHandler(this.tbValueVarXXX_Enter);
            this.WatchVarValue1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValueVarXXX_KeyPress);
            this.WatchVarValue1.Leave += new System.EventHandler(this.tbValueVarXXX_Leave);
            // 
            // BgWorker
            // 
            this.BgWorker.WorkerReportsProgress = true;
            this.BgWorker.WorkerSupportsCancellation = true;
            this.BgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorker_DoWork);
            this.BgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgWorker_ProgressChanged);
            // 
            // FormWatchWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.ClientSize = new System.Drawing.Size(338, 298);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "FormWatchWindow";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "WacthWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WatchWindow_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWatchWindow_FormClosed);
            this.Load += new System.EventHandler(this.WatchWindow_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormWatchWindow_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.RtAxis1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RtAxis2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WatchAxis0)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox RtVar1;
        private System.Windows.Forms.TextBox tbScaling1;
        private System.Windows.Forms.NumericUpDown RtAxis1;
        private System.Windows.Forms.NumericUpDown RtAxis2;
        private System.Windows.Forms.ComboBox RtVar2;
        private System.Windows.Forms.TextBox tbScaling2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown WatchAxis3;
        private System.Windows.Forms.TextBox WatchVarValue2;
        private System.Windows.Forms.ComboBox WatchVar2;
        private System.Windows.Forms.NumericUpDown WatchAxis2;
        private System.Windows.Forms.ComboBox WatchVar3;
        private System.Windows.Forms.TextBox WatchVarValue3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown WatchAxis1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox WatchVarValue0;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox WatchVar0;
        private System.Windows.Forms.NumericUpDown WatchAxis0;
        private System.Windows.Forms.ComboBox WatchVar1;
        private System.Windows.Forms.TextBox WatchVarValue1;
        private System.ComponentModel.BackgroundWorker BgWorker;
        private System.Windows.Forms.CheckBox cbLog;
    }
}
