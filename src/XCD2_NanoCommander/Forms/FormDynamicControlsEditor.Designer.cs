namespace XCD2_NanoCommander.Forms
{
    partial class FormDynamicControlsEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bGenerate = new System.Windows.Forms.Button();
            this.nudCmd = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudGroup = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudVarsOut = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudVarsIn = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.fpVarsOut = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.fpVarsIn = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.fpTest = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.bClear = new System.Windows.Forms.Button();
            this.bLoad = new System.Windows.Forms.Button();
            this.bAppend = new System.Windows.Forms.Button();
            this.bSave = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCmd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVarsOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVarsIn)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.bGenerate);
            this.groupBox1.Controls.Add(this.nudCmd);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.nudGroup);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.nudVarsOut);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.nudVarsIn);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbName);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(464, 69);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Phase A - Command stracture:";
            // 
            // bGenerate
            // 
            this.bGenerate.Location = new System.Drawing.Point(366, 33);
            this.bGenerate.Name = "bGenerate";
            this.bGenerate.Size = new System.Drawing.Size(87, 23);
            this.bGenerate.TabIndex = 23;
            this.bGenerate.Text = "Generate";
            this.bGenerate.UseVisualStyleBackColor = true;
            this.bGenerate.Click += new System.EventHandler(this.bGenerate_Click);
            // 
            // nudCmd
            // 
            this.nudCmd.Location = new System.Drawing.Point(156, 36);
            this.nudCmd.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudCmd.Name = "nudCmd";
            this.nudCmd.Size = new System.Drawing.Size(64, 20);
            this.nudCmd.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(156, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Command:";
            // 
            // nudGroup
            // 
            this.nudGroup.Location = new System.Drawing.Point(86, 36);
            this.nudGroup.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudGroup.Name = "nudGroup";
            this.nudGroup.Size = new System.Drawing.Size(64, 20);
            this.nudGroup.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(86, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Group:";
            // 
            // nudVarsOut
            // 
            this.nudVarsOut.Location = new System.Drawing.Point(296, 36);
            this.nudVarsOut.Name = "nudVarsOut";
            this.nudVarsOut.Size = new System.Drawing.Size(64, 20);
            this.nudVarsOut.TabIndex = 18;
            this.nudVarsOut.ValueChanged += new System.EventHandler(this.nudVarsOut_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(296, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Vars Out (Tx):";
            // 
            // nudVarsIn
            // 
            this.nudVarsIn.Location = new System.Drawing.Point(226, 36);
            this.nudVarsIn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVarsIn.Name = "nudVarsIn";
            this.nudVarsIn.Size = new System.Drawing.Size(64, 20);
            this.nudVarsIn.TabIndex = 16;
            this.nudVarsIn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVarsIn.ValueChanged += new System.EventHandler(this.nudVarsIn_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(226, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Vars In (Rx):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Name:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(16, 35);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(64, 20);
            this.tbName.TabIndex = 13;
            this.tbName.Text = "CmdName";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Location = new System.Drawing.Point(12, 87);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox2.Size = new System.Drawing.Size(464, 180);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Phase B - Data types:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.fpVarsOut);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(5, 93);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(454, 79);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Out (Tx)";
            // 
            // fpVarsOut
            // 
            this.fpVarsOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpVarsOut.Location = new System.Drawing.Point(3, 16);
            this.fpVarsOut.Name = "fpVarsOut";
            this.fpVarsOut.Size = new System.Drawing.Size(448, 60);
            this.fpVarsOut.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.fpVarsIn);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(5, 18);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(454, 75);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "In (Rx)";
            // 
            // fpVarsIn
            // 
            this.fpVarsIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpVarsIn.Location = new System.Drawing.Point(3, 16);
            this.fpVarsIn.Name = "fpVarsIn";
            this.fpVarsIn.Size = new System.Drawing.Size(448, 56);
            this.fpVarsIn.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.fpTest);
            this.groupBox5.Location = new System.Drawing.Point(12, 273);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(464, 218);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Phase C - Test";
            // 
            // fpTest
            // 
            this.fpTest.AutoScroll = true;
            this.fpTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpTest.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fpTest.Location = new System.Drawing.Point(3, 16);
            this.fpTest.Name = "fpTest";
            this.fpTest.Size = new System.Drawing.Size(458, 199);
            this.fpTest.TabIndex = 2;
            this.fpTest.WrapContents = false;
            this.fpTest.Resize += new System.EventHandler(this.fpTest_Resize);
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox6.Controls.Add(this.bClear);
            this.groupBox6.Controls.Add(this.bLoad);
            this.groupBox6.Controls.Add(this.bAppend);
            this.groupBox6.Controls.Add(this.bSave);
            this.groupBox6.Location = new System.Drawing.Point(12, 497);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(464, 53);
            this.groupBox6.TabIndex = 16;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Phase D";
            // 
            // bClear
            // 
            this.bClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bClear.Location = new System.Drawing.Point(366, 19);
            this.bClear.Name = "bClear";
            this.bClear.Size = new System.Drawing.Size(87, 23);
            this.bClear.TabIndex = 28;
            this.bClear.Text = "Clear";
            this.bClear.UseVisualStyleBackColor = true;
            this.bClear.Click += new System.EventHandler(this.bClear_Click);
            // 
            // bLoad
            // 
            this.bLoad.Location = new System.Drawing.Point(202, 19);
            this.bLoad.Name = "bLoad";
            this.bLoad.Size = new System.Drawing.Size(87, 23);
            this.bLoad.TabIndex = 27;
            this.bLoad.Text = "Load";
            this.bLoad.UseVisualStyleBackColor = true;
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            // 
            // bAppend
            // 
            this.bAppend.Location = new System.Drawing.Point(109, 19);
            this.bAppend.Name = "bAppend";
            this.bAppend.Size = new System.Drawing.Size(87, 23);
            this.bAppend.TabIndex = 26;
            this.bAppend.Text = "Merge";
            this.bAppend.UseVisualStyleBackColor = true;
            this.bAppend.Click += new System.EventHandler(this.bAppend_Click);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(16, 19);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(87, 23);
            this.bSave.TabIndex = 25;
            this.bSave.Text = "Save";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Zenvira Dynamic Button|*.ndb|All files|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Zenvira Dynamic Button|*.ndb|All files|*.*";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 10;
            // 
            // FormDynamicControlsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 562);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormDynamicControlsEditor";
            this.Text = "FormDynamicControls";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCmd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVarsOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVarsIn)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bGenerate;
        private System.Windows.Forms.NumericUpDown nudCmd;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudGroup;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudVarsOut;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudVarsIn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.FlowLayoutPanel fpVarsOut;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.FlowLayoutPanel fpVarsIn;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.FlowLayoutPanel fpTest;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button bLoad;
        private System.Windows.Forms.Button bAppend;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button bClear;
    }
}
