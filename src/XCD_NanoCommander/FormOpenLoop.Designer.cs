namespace XCD_NanoCommander
{
    partial class FormOpenLoop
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOpenLoop));
            this.txtFPos = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bgPositionReader = new System.ComponentModel.BackgroundWorker();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dgvConfig = new XCD_NanoCommander.dgv();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelCommand = new System.Windows.Forms.Panel();
            this.ButtonZeroOLC = new System.Windows.Forms.Button();
            this.Label_100 = new System.Windows.Forms.Label();
            this.Label17 = new System.Windows.Forms.Label();
            this.TextBoxOLC = new System.Windows.Forms.TextBox();
            this.Label_0 = new System.Windows.Forms.Label();
            this.Label__100 = new System.Windows.Forms.Label();
            this.TrackBarOLC = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxMNC = new System.Windows.Forms.PictureBox();
            this.pictureBoxEmerg = new System.Windows.Forms.PictureBox();
            this.labelMNC = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBoxPL = new System.Windows.Forms.PictureBox();
            this.pictureBoxNL = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbAxis = new System.Windows.Forms.ComboBox();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).BeginInit();
            this.PanelCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarOLC)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMNC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmerg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNL)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFPos
            // 
            this.txtFPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtFPos.Location = new System.Drawing.Point(166, 449);
            this.txtFPos.Name = "txtFPos";
            this.txtFPos.Size = new System.Drawing.Size(100, 20);
            this.txtFPos.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(67, 452);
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
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Location = new System.Drawing.Point(12, 30);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(254, 272);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dgvConfig);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(246, 246);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Configuration";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dgvConfig
            // 
            this.dgvConfig.AllowUserToAddRows = false;
            this.dgvConfig.AllowUserToDeleteRows = false;
            this.dgvConfig.AllowUserToResizeRows = false;
            this.dgvConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConfig.ColumnHeadersVisible = false;
            this.dgvConfig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgvConfig.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvConfig.Location = new System.Drawing.Point(-4, 1);
            this.dgvConfig.Name = "dgvConfig";
            this.dgvConfig.RowHeadersVisible = false;
            this.dgvConfig.Size = new System.Drawing.Size(254, 252);
            this.dgvConfig.TabIndex = 1;
            this.dgvConfig.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvConfig.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvConfig.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvConfig_CurrentCellDirtyStateChanged);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 115;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // PanelCommand
            // 
            this.PanelCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PanelCommand.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelCommand.Controls.Add(this.ButtonZeroOLC);
            this.PanelCommand.Controls.Add(this.Label_100);
            this.PanelCommand.Controls.Add(this.Label17);
            this.PanelCommand.Controls.Add(this.TextBoxOLC);
            this.PanelCommand.Controls.Add(this.Label_0);
            this.PanelCommand.Controls.Add(this.Label__100);
            this.PanelCommand.Controls.Add(this.TrackBarOLC);
            this.PanelCommand.Location = new System.Drawing.Point(12, 307);
            this.PanelCommand.Margin = new System.Windows.Forms.Padding(2);
            this.PanelCommand.Name = "PanelCommand";
            this.PanelCommand.Size = new System.Drawing.Size(254, 74);
            this.PanelCommand.TabIndex = 24;
            // 
            // ButtonZeroOLC
            // 
            this.ButtonZeroOLC.Location = new System.Drawing.Point(201, 42);
            this.ButtonZeroOLC.Margin = new System.Windows.Forms.Padding(2);
            this.ButtonZeroOLC.Name = "ButtonZeroOLC";
            this.ButtonZeroOLC.Size = new System.Drawing.Size(41, 19);
            this.ButtonZeroOLC.TabIndex = 0;
            this.ButtonZeroOLC.Text = "0";
            this.ButtonZeroOLC.UseVisualStyleBackColor = true;
            this.ButtonZeroOLC.Click += new System.EventHandler(this.ButtonZeroOLC_Click);
            // 
            // Label_100
            // 
            this.Label_100.AutoSize = true;
            this.Label_100.BackColor = System.Drawing.Color.Transparent;
            this.Label_100.Location = new System.Drawing.Point(149, 48);
            this.Label_100.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Label_100.Name = "Label_100";
            this.Label_100.Size = new System.Drawing.Size(25, 13);
            this.Label_100.TabIndex = 13;
            this.Label_100.Text = "100";
            // 
            // Label17
            // 
            this.Label17.AutoSize = true;
            this.Label17.Location = new System.Drawing.Point(6, 3);
            this.Label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(105, 13);
            this.Label17.TabIndex = 0;
            this.Label17.Text = "Open loop command";
            // 
            // TextBoxOLC
            // 
            this.TextBoxOLC.AcceptsReturn = true;
            this.TextBoxOLC.Location = new System.Drawing.Point(201, 21);
            this.TextBoxOLC.Margin = new System.Windows.Forms.Padding(2);
            this.TextBoxOLC.Name = "TextBoxOLC";
            this.TextBoxOLC.Size = new System.Drawing.Size(41, 20);
            this.TextBoxOLC.TabIndex = 2;
            this.TextBoxOLC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxOLC_KeyPress);
            // 
            // Label_0
            // 
            this.Label_0.AutoSize = true;
            this.Label_0.BackColor = System.Drawing.Color.Transparent;
            this.Label_0.Location = new System.Drawing.Point(85, 48);
            this.Label_0.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Label_0.Name = "Label_0";
            this.Label_0.Size = new System.Drawing.Size(13, 13);
            this.Label_0.TabIndex = 9;
            this.Label_0.Text = "0";
            // 
            // Label__100
            // 
            this.Label__100.AutoSize = true;
            this.Label__100.BackColor = System.Drawing.Color.Transparent;
            this.Label__100.Location = new System.Drawing.Point(6, 48);
            this.Label__100.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Label__100.Name = "Label__100";
            this.Label__100.Size = new System.Drawing.Size(28, 13);
            this.Label__100.TabIndex = 8;
            this.Label__100.Text = "-100";
            // 
            // TrackBarOLC
            // 
            this.TrackBarOLC.BackColor = System.Drawing.SystemColors.Control;
            this.TrackBarOLC.LargeChange = 100;
            this.TrackBarOLC.Location = new System.Drawing.Point(2, 20);
            this.TrackBarOLC.Margin = new System.Windows.Forms.Padding(2);
            this.TrackBarOLC.Maximum = 1000;
            this.TrackBarOLC.Minimum = -1000;
            this.TrackBarOLC.Name = "TrackBarOLC";
            this.TrackBarOLC.Size = new System.Drawing.Size(177, 45);
            this.TrackBarOLC.TabIndex = 1;
            this.TrackBarOLC.TickFrequency = 100;
            this.TrackBarOLC.Scroll += new System.EventHandler(this.TrackBarOLC_Scroll);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.pictureBoxMNC);
            this.panel1.Controls.Add(this.pictureBoxEmerg);
            this.panel1.Controls.Add(this.labelMNC);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.pictureBoxPL);
            this.panel1.Controls.Add(this.pictureBoxNL);
            this.panel1.Location = new System.Drawing.Point(12, 386);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(254, 55);
            this.panel1.TabIndex = 25;
            // 
            // pictureBoxMNC
            // 
            this.pictureBoxMNC.Location = new System.Drawing.Point(127, 29);
            this.pictureBoxMNC.Name = "pictureBoxMNC";
            this.pictureBoxMNC.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxMNC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxMNC.TabIndex = 2;
            this.pictureBoxMNC.TabStop = false;
            // 
            // pictureBoxEmerg
            // 
            this.pictureBoxEmerg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxEmerg.Enabled = false;
            this.pictureBoxEmerg.Location = new System.Drawing.Point(9, 29);
            this.pictureBoxEmerg.Name = "pictureBoxEmerg";
            this.pictureBoxEmerg.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxEmerg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxEmerg.TabIndex = 2;
            this.pictureBoxEmerg.TabStop = false;
            // 
            // labelMNC
            // 
            this.labelMNC.AutoSize = true;
            this.labelMNC.Location = new System.Drawing.Point(145, 28);
            this.labelMNC.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMNC.Name = "labelMNC";
            this.labelMNC.Size = new System.Drawing.Size(101, 13);
            this.labelMNC.TabIndex = 0;
            this.labelMNC.Text = "Motor disconnected";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Enabled = false;
            this.label8.Location = new System.Drawing.Point(145, 9);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Positive limit";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Enabled = false;
            this.label9.Location = new System.Drawing.Point(28, 28);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Emergency";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Enabled = false;
            this.label6.Location = new System.Drawing.Point(28, 9);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Negative limit";
            // 
            // pictureBoxPL
            // 
            this.pictureBoxPL.Enabled = false;
            this.pictureBoxPL.Location = new System.Drawing.Point(127, 9);
            this.pictureBoxPL.Name = "pictureBoxPL";
            this.pictureBoxPL.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxPL.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPL.TabIndex = 2;
            this.pictureBoxPL.TabStop = false;
            // 
            // pictureBoxNL
            // 
            this.pictureBoxNL.Enabled = false;
            this.pictureBoxNL.Location = new System.Drawing.Point(9, 9);
            this.pictureBoxNL.Name = "pictureBoxNL";
            this.pictureBoxNL.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxNL.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxNL.TabIndex = 2;
            this.pictureBoxNL.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Cyan;
            this.imageList1.Images.SetKeyName(0, "BitmapGreen12x12.bmp");
            this.imageList1.Images.SetKeyName(1, "BitmapRed12x12.bmp");
            this.imageList1.Images.SetKeyName(2, "BitmapGray12x12.bmp");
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
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(254, 30);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cbAxis);
            this.panel3.Location = new System.Drawing.Point(90, 3);
            this.panel3.Name = "panel3";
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
            this.cbAxis.Location = new System.Drawing.Point(0, 0);
            this.cbAxis.Name = "cbAxis";
            this.cbAxis.Size = new System.Drawing.Size(74, 21);
            this.cbAxis.TabIndex = 30;
            this.cbAxis.SelectedIndexChanged += new System.EventHandler(this.cbAxis_SelectedIndexChanged);
            // 
            // FormOpenLoop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(278, 476);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PanelCommand);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFPos);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormOpenLoop";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Configure Servo Loop";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOpenLoop_FormClosed);
            this.Load += new System.EventHandler(this.FormOpenLoop_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOpenLoop_KeyDown);
            this.tabControl2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).EndInit();
            this.PanelCommand.ResumeLayout(false);
            this.PanelCommand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarOLC)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMNC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmerg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNL)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
