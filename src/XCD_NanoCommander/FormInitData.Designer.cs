namespace XCD_NanoCommander
{
  partial class FormInitData
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInitData));
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPageConf = new System.Windows.Forms.TabPage();
      this.dgvConfig = new System.Windows.Forms.DataGridView();
      this.tabPageFlashVar = new System.Windows.Forms.TabPage();
      this.dgvFlashVars = new System.Windows.Forms.DataGridView();
      this.tabPageProgram = new System.Windows.Forms.TabPage();
      this.dgvProgram = new System.Windows.Forms.DataGridView();
      this.tabPageEncComp = new System.Windows.Forms.TabPage();
      this.dgvErrors = new XCD_NanoCommander.dgv();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.buttonErrImport = new System.Windows.Forms.Button();
      this.buttonErrExport = new System.Windows.Forms.Button();
      this.buttonClear = new System.Windows.Forms.Button();
      this.buttonDownload = new System.Windows.Forms.Button();
      this.buttonUpload = new System.Windows.Forms.Button();
      this.openFileDialogFlash = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialogFlash = new System.Windows.Forms.SaveFileDialog();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.bRamToFile = new System.Windows.Forms.Button();
      this.bUpdate = new System.Windows.Forms.Button();
      this.buttonRead = new System.Windows.Forms.Button();
      this.buttonSave = new System.Windows.Forms.Button();
      this.lStatus = new System.Windows.Forms.Label();
      this.openFileDialogText = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialogText = new System.Windows.Forms.SaveFileDialog();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.tabPageHall2d = new System.Windows.Forms.TabPage();
      this.dgvHall2d = new System.Windows.Forms.DataGridView();
      this.tabControl1.SuspendLayout();
      this.tabPageConf.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).BeginInit();
      this.tabPageFlashVar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvFlashVars)).BeginInit();
      this.tabPageProgram.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvProgram)).BeginInit();
      this.tabPageEncComp.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvErrors)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tabPageHall2d.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvHall2d)).BeginInit();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPageConf);
      this.tabControl1.Controls.Add(this.tabPageFlashVar);
      this.tabControl1.Controls.Add(this.tabPageProgram);
      this.tabControl1.Controls.Add(this.tabPageEncComp);
      this.tabControl1.Controls.Add(this.tabPageHall2d);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.Location = new System.Drawing.Point(15, 15);
      this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(772, 642);
      this.tabControl1.TabIndex = 0;
      // 
      // tabPageConf
      // 
      this.tabPageConf.Controls.Add(this.dgvConfig);
      this.tabPageConf.Location = new System.Drawing.Point(4, 29);
      this.tabPageConf.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageConf.Name = "tabPageConf";
      this.tabPageConf.Size = new System.Drawing.Size(764, 609);
      this.tabPageConf.TabIndex = 2;
      this.tabPageConf.Text = "Configuration";
      this.tabPageConf.UseVisualStyleBackColor = true;
      // 
      // dgvConfig
      // 
      this.dgvConfig.AllowUserToAddRows = false;
      this.dgvConfig.AllowUserToDeleteRows = false;
      this.dgvConfig.AllowUserToResizeRows = false;
      this.dgvConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvConfig.Location = new System.Drawing.Point(0, 0);
      this.dgvConfig.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.dgvConfig.Name = "dgvConfig";
      this.dgvConfig.RowHeadersVisible = false;
      this.dgvConfig.Size = new System.Drawing.Size(764, 609);
      this.dgvConfig.TabIndex = 0;
      this.dgvConfig.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvConfig_CellFormatting);
      this.dgvConfig.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvConfig_CellParsing);
      this.dgvConfig.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
      // 
      // tabPageFlashVar
      // 
      this.tabPageFlashVar.Controls.Add(this.dgvFlashVars);
      this.tabPageFlashVar.Location = new System.Drawing.Point(4, 29);
      this.tabPageFlashVar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageFlashVar.Name = "tabPageFlashVar";
      this.tabPageFlashVar.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageFlashVar.Size = new System.Drawing.Size(764, 609);
      this.tabPageFlashVar.TabIndex = 0;
      this.tabPageFlashVar.Text = "Flash Variables";
      this.tabPageFlashVar.UseVisualStyleBackColor = true;
      // 
      // dgvFlashVars
      // 
      this.dgvFlashVars.AllowUserToAddRows = false;
      this.dgvFlashVars.AllowUserToDeleteRows = false;
      this.dgvFlashVars.AllowUserToResizeRows = false;
      this.dgvFlashVars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvFlashVars.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvFlashVars.Location = new System.Drawing.Point(4, 5);
      this.dgvFlashVars.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.dgvFlashVars.Name = "dgvFlashVars";
      this.dgvFlashVars.RowHeadersVisible = false;
      this.dgvFlashVars.Size = new System.Drawing.Size(756, 599);
      this.dgvFlashVars.TabIndex = 0;
      this.dgvFlashVars.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvFlashVars_CellFormatting);
      this.dgvFlashVars.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvFlashVars_CellParsing);
      this.dgvFlashVars.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
      // 
      // tabPageProgram
      // 
      this.tabPageProgram.Controls.Add(this.dgvProgram);
      this.tabPageProgram.Location = new System.Drawing.Point(4, 29);
      this.tabPageProgram.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageProgram.Name = "tabPageProgram";
      this.tabPageProgram.Size = new System.Drawing.Size(764, 609);
      this.tabPageProgram.TabIndex = 3;
      this.tabPageProgram.Text = "Program";
      this.tabPageProgram.UseVisualStyleBackColor = true;
      // 
      // dgvProgram
      // 
      this.dgvProgram.AllowUserToAddRows = false;
      this.dgvProgram.AllowUserToDeleteRows = false;
      this.dgvProgram.AllowUserToResizeRows = false;
      this.dgvProgram.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvProgram.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvProgram.Location = new System.Drawing.Point(0, 0);
      this.dgvProgram.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.dgvProgram.Name = "dgvProgram";
      this.dgvProgram.RowHeadersVisible = false;
      this.dgvProgram.Size = new System.Drawing.Size(764, 609);
      this.dgvProgram.TabIndex = 1;
      this.dgvProgram.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvProgram_CellFormatting);
      this.dgvProgram.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
      // 
      // tabPageEncComp
      // 
      this.tabPageEncComp.Controls.Add(this.dgvErrors);
      this.tabPageEncComp.Controls.Add(this.tableLayoutPanel1);
      this.tabPageEncComp.Location = new System.Drawing.Point(4, 29);
      this.tabPageEncComp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageEncComp.Name = "tabPageEncComp";
      this.tabPageEncComp.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageEncComp.Size = new System.Drawing.Size(764, 609);
      this.tabPageEncComp.TabIndex = 1;
      this.tabPageEncComp.Text = "Encoder Compensation";
      this.tabPageEncComp.UseVisualStyleBackColor = true;
      // 
      // dgvErrors
      // 
      this.dgvErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvErrors.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvErrors.Location = new System.Drawing.Point(4, 5);
      this.dgvErrors.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.dgvErrors.Name = "dgvErrors";
      this.dgvErrors.RowHeadersVisible = false;
      this.dgvErrors.Size = new System.Drawing.Size(756, 550);
      this.dgvErrors.TabIndex = 0;
      this.dgvErrors.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 381F));
      this.tableLayoutPanel1.Controls.Add(this.buttonErrImport, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.buttonErrExport, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.buttonClear, 3, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 555);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(756, 49);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // buttonErrImport
      // 
      this.buttonErrImport.Location = new System.Drawing.Point(19, 5);
      this.buttonErrImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonErrImport.Name = "buttonErrImport";
      this.buttonErrImport.Size = new System.Drawing.Size(177, 35);
      this.buttonErrImport.TabIndex = 0;
      this.buttonErrImport.Text = "Import";
      this.buttonErrImport.UseVisualStyleBackColor = true;
      this.buttonErrImport.Click += new System.EventHandler(this.buttonErrImport_Click);
      // 
      // buttonErrExport
      // 
      this.buttonErrExport.Location = new System.Drawing.Point(204, 5);
      this.buttonErrExport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonErrExport.Name = "buttonErrExport";
      this.buttonErrExport.Size = new System.Drawing.Size(159, 35);
      this.buttonErrExport.TabIndex = 0;
      this.buttonErrExport.Text = "Export";
      this.buttonErrExport.UseVisualStyleBackColor = true;
      this.buttonErrExport.Click += new System.EventHandler(this.buttonErrExport_Click);
      // 
      // buttonClear
      // 
      this.buttonClear.Location = new System.Drawing.Point(371, 5);
      this.buttonClear.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonClear.Name = "buttonClear";
      this.buttonClear.Size = new System.Drawing.Size(158, 35);
      this.buttonClear.TabIndex = 0;
      this.buttonClear.Text = "Clear";
      this.buttonClear.UseVisualStyleBackColor = true;
      this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
      // 
      // buttonDownload
      // 
      this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonDownload.AutoSize = true;
      this.buttonDownload.Location = new System.Drawing.Point(4, 59);
      this.buttonDownload.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonDownload.Name = "buttonDownload";
      this.buttonDownload.Size = new System.Drawing.Size(240, 46);
      this.buttonDownload.TabIndex = 0;
      this.buttonDownload.Text = "RAM > Flash";
      this.buttonDownload.UseVisualStyleBackColor = true;
      this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
      // 
      // buttonUpload
      // 
      this.buttonUpload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonUpload.Location = new System.Drawing.Point(4, 171);
      this.buttonUpload.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonUpload.Name = "buttonUpload";
      this.buttonUpload.Size = new System.Drawing.Size(240, 35);
      this.buttonUpload.TabIndex = 0;
      this.buttonUpload.Text = "Flash > RAM";
      this.buttonUpload.UseVisualStyleBackColor = true;
      this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
      // 
      // openFileDialogFlash
      // 
      this.openFileDialogFlash.DefaultExt = "s19";
      this.openFileDialogFlash.Filter = "S19 files (*.s19)|*.s19|All files (*.*)|*.*";
      this.openFileDialogFlash.Title = "Load Flash Image from File";
      // 
      // saveFileDialogFlash
      // 
      this.saveFileDialogFlash.DefaultExt = "s19";
      this.saveFileDialogFlash.Filter = "Text file (*.txt)|*.txt|S19 file (*.s19)|*.s19|All files (*.*)|*.*";
      this.saveFileDialogFlash.Title = "Save Flash Image to File";
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel2.ColumnCount = 1;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.Controls.Add(this.bRamToFile, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.bUpdate, 0, 6);
      this.tableLayoutPanel2.Controls.Add(this.buttonDownload, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.buttonRead, 0, 5);
      this.tableLayoutPanel2.Controls.Add(this.buttonUpload, 0, 3);
      this.tableLayoutPanel2.Controls.Add(this.buttonSave, 0, 4);
      this.tableLayoutPanel2.Controls.Add(this.lStatus, 0, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(787, 15);
      this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 7;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(248, 642);
      this.tableLayoutPanel2.TabIndex = 1;
      // 
      // bRamToFile
      // 
      this.bRamToFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.bRamToFile.AutoSize = true;
      this.bRamToFile.Location = new System.Drawing.Point(4, 115);
      this.bRamToFile.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.bRamToFile.Name = "bRamToFile";
      this.bRamToFile.Size = new System.Drawing.Size(240, 46);
      this.bRamToFile.TabIndex = 3;
      this.bRamToFile.Text = "RAM > File";
      this.bRamToFile.UseVisualStyleBackColor = true;
      this.bRamToFile.Click += new System.EventHandler(this.button1_Click);
      // 
      // bUpdate
      // 
      this.bUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.bUpdate.Location = new System.Drawing.Point(4, 306);
      this.bUpdate.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.bUpdate.Name = "bUpdate";
      this.bUpdate.Size = new System.Drawing.Size(240, 35);
      this.bUpdate.TabIndex = 2;
      this.bUpdate.Text = "Update";
      this.bUpdate.UseVisualStyleBackColor = true;
      this.bUpdate.Click += new System.EventHandler(this.bUpdate_Click);
      // 
      // buttonRead
      // 
      this.buttonRead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonRead.Location = new System.Drawing.Point(4, 261);
      this.buttonRead.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonRead.Name = "buttonRead";
      this.buttonRead.Size = new System.Drawing.Size(240, 35);
      this.buttonRead.TabIndex = 0;
      this.buttonRead.Text = "File > Flash";
      this.buttonRead.UseVisualStyleBackColor = true;
      this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
      // 
      // buttonSave
      // 
      this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSave.Location = new System.Drawing.Point(4, 216);
      this.buttonSave.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.Size = new System.Drawing.Size(240, 35);
      this.buttonSave.TabIndex = 0;
      this.buttonSave.Text = "Flash > File";
      this.buttonSave.UseVisualStyleBackColor = true;
      this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // lStatus
      // 
      this.lStatus.AutoSize = true;
      this.lStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lStatus.Location = new System.Drawing.Point(4, 0);
      this.lStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lStatus.Name = "lStatus";
      this.lStatus.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
      this.lStatus.Size = new System.Drawing.Size(240, 54);
      this.lStatus.TabIndex = 1;
      this.lStatus.Text = "Busy...";
      this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lStatus.Visible = false;
      // 
      // openFileDialogText
      // 
      this.openFileDialogText.DefaultExt = "txt";
      this.openFileDialogText.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
      this.openFileDialogText.Title = "Import Encoder Compensation Table";
      // 
      // saveFileDialogText
      // 
      this.saveFileDialogText.DefaultExt = "txt";
      this.saveFileDialogText.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
      this.saveFileDialogText.Title = "Export Encoder Compensation Table";
      // 
      // timer1
      // 
      this.timer1.Interval = 10000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // tabPageHall2d
      // 
      this.tabPageHall2d.Controls.Add(this.dgvHall2d);
      this.tabPageHall2d.Location = new System.Drawing.Point(4, 29);
      this.tabPageHall2d.Name = "tabPageHall2d";
      this.tabPageHall2d.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageHall2d.Size = new System.Drawing.Size(764, 609);
      this.tabPageHall2d.TabIndex = 4;
      this.tabPageHall2d.Text = "Hall 2D";
      this.tabPageHall2d.UseVisualStyleBackColor = true;
      // 
      // dgvHall2d
      // 
      this.dgvHall2d.AllowUserToAddRows = false;
      this.dgvHall2d.AllowUserToDeleteRows = false;
      this.dgvHall2d.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvHall2d.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvHall2d.Location = new System.Drawing.Point(3, 3);
      this.dgvHall2d.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.dgvHall2d.Name = "dgvHall2d";
      this.dgvHall2d.RowHeadersVisible = false;
      this.dgvHall2d.Size = new System.Drawing.Size(758, 603);
      this.dgvHall2d.TabIndex = 1;
      this.dgvHall2d.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvHall2d_CellFormatting);
      this.dgvHall2d.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvHall2d_CellParsing);
      // 
      // FormInitData
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(1050, 672);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.tableLayoutPanel2);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.MinimumSize = new System.Drawing.Size(874, 585);
      this.Name = "FormInitData";
      this.Padding = new System.Windows.Forms.Padding(15, 15, 15, 15);
      this.Text = "Manage Flash Data";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormInitData_FormClosed);
      this.Load += new System.EventHandler(this.InitData_Load);
      this.tabControl1.ResumeLayout(false);
      this.tabPageConf.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).EndInit();
      this.tabPageFlashVar.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvFlashVars)).EndInit();
      this.tabPageProgram.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvProgram)).EndInit();
      this.tabPageEncComp.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvErrors)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tabPageHall2d.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvHall2d)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPageFlashVar;
    private System.Windows.Forms.TabPage tabPageEncComp;
    private XCD_NanoCommander.dgv dgvErrors;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button buttonErrImport;
    private System.Windows.Forms.Button buttonErrExport;
    private System.Windows.Forms.Button buttonDownload;
    private System.Windows.Forms.Button buttonUpload;
    private System.Windows.Forms.OpenFileDialog openFileDialogFlash;
    private System.Windows.Forms.SaveFileDialog saveFileDialogFlash;
    private System.Windows.Forms.DataGridView dgvFlashVars;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Button buttonSave;
    private System.Windows.Forms.Button buttonRead;
    private System.Windows.Forms.OpenFileDialog openFileDialogText;
    private System.Windows.Forms.SaveFileDialog saveFileDialogText;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Button buttonClear;
    private System.Windows.Forms.TabPage tabPageConf;
    private System.Windows.Forms.DataGridView dgvConfig;
    private System.Windows.Forms.TabPage tabPageProgram;
    private System.Windows.Forms.DataGridView dgvProgram;
    private System.Windows.Forms.Label lStatus;
    private System.Windows.Forms.Button bUpdate;
    private System.Windows.Forms.Button bRamToFile;
    private System.Windows.Forms.TabPage tabPageHall2d;
    private System.Windows.Forms.DataGridView dgvHall2d;
  }
}
