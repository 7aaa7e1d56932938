namespace XCD_NanoCommander
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.cbRate = new System.Windows.Forms.ComboBox();
            this.bConnect = new System.Windows.Forms.Button();
            this.bDisconnect = new System.Windows.Forms.Button();
            this.lDevice = new System.Windows.Forms.Label();
            this.bWatch = new System.Windows.Forms.Button();
            this.bFlashData = new System.Windows.Forms.Button();
            this.bServoTuning = new System.Windows.Forms.Button();
            this.bOpenLoop = new System.Windows.Forms.Button();
            this.bControl = new System.Windows.Forms.Button();
            this.bgStatusReader = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // cbPort
            // 
            this.cbPort.Location = new System.Drawing.Point(12, 12);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(160, 21);
            // 
            // cbRate
            // 
            this.cbRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRate.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600" });
            this.cbRate.Location = new System.Drawing.Point(178, 12);
            this.cbRate.Name = "cbRate";
            this.cbRate.Size = new System.Drawing.Size(90, 21);
            this.cbRate.SelectedIndex = 4;
            // 
            // bConnect
            // 
            this.bConnect.Location = new System.Drawing.Point(274, 11);
            this.bConnect.Name = "bConnect";
            this.bConnect.Size = new System.Drawing.Size(80, 23);
            this.bConnect.Text = "Connect";
            this.bConnect.Click += new System.EventHandler(this.bConnect_Click);
            // 
            // bDisconnect
            // 
            this.bDisconnect.Enabled = false;
            this.bDisconnect.Location = new System.Drawing.Point(360, 11);
            this.bDisconnect.Name = "bDisconnect";
            this.bDisconnect.Size = new System.Drawing.Size(80, 23);
            this.bDisconnect.Text = "Disconnect";
            this.bDisconnect.Click += new System.EventHandler(this.bDisconnect_Click);
            // 
            // lDevice
            // 
            this.lDevice.AutoSize = true;
            this.lDevice.Location = new System.Drawing.Point(12, 44);
            this.lDevice.Name = "lDevice";
            this.lDevice.Text = "Not connected";
            // 
            // bWatch
            // 
            this.bWatch.Enabled = false;
            this.bWatch.Location = new System.Drawing.Point(12, 70);
            this.bWatch.Name = "bWatch";
            this.bWatch.Size = new System.Drawing.Size(80, 23);
            this.bWatch.Text = "Watch";
            this.bWatch.Click += new System.EventHandler(this.bWatch_Click);
            // 
            // bFlashData
            // 
            this.bFlashData.Enabled = false;
            this.bFlashData.Location = new System.Drawing.Point(98, 70);
            this.bFlashData.Name = "bFlashData";
            this.bFlashData.Size = new System.Drawing.Size(80, 23);
            this.bFlashData.Text = "Flash data";
            this.bFlashData.Click += new System.EventHandler(this.bFlashData_Click);
            // 
            // bServoTuning
            // 
            this.bServoTuning.Enabled = false;
            this.bServoTuning.Location = new System.Drawing.Point(184, 70);
            this.bServoTuning.Name = "bServoTuning";
            this.bServoTuning.Size = new System.Drawing.Size(80, 23);
            this.bServoTuning.Text = "Servo tuning";
            this.bServoTuning.Click += new System.EventHandler(this.bServoTuning_Click);
            // 
            // bOpenLoop
            // 
            this.bOpenLoop.Enabled = false;
            this.bOpenLoop.Location = new System.Drawing.Point(270, 70);
            this.bOpenLoop.Name = "bOpenLoop";
            this.bOpenLoop.Size = new System.Drawing.Size(80, 23);
            this.bOpenLoop.Text = "Open loop";
            this.bOpenLoop.Click += new System.EventHandler(this.bOpenLoop_Click);
            // 
            // bControl
            // 
            this.bControl.Enabled = false;
            this.bControl.Location = new System.Drawing.Point(356, 70);
            this.bControl.Name = "bControl";
            this.bControl.Size = new System.Drawing.Size(80, 23);
            this.bControl.Text = "Control";
            this.bControl.Click += new System.EventHandler(this.bControl_Click);
            // 
            // bgStatusReader
            // 
            this.bgStatusReader.WorkerReportsProgress = true;
            this.bgStatusReader.WorkerSupportsCancellation = true;
            this.bgStatusReader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgStatusReader_DoWork);
            this.bgStatusReader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgStatusReader_ProgressChanged);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(452, 110);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.cbRate);
            this.Controls.Add(this.bConnect);
            this.Controls.Add(this.bDisconnect);
            this.Controls.Add(this.lDevice);
            this.Controls.Add(this.bWatch);
            this.Controls.Add(this.bFlashData);
            this.Controls.Add(this.bServoTuning);
            this.Controls.Add(this.bOpenLoop);
            this.Controls.Add(this.bControl);
            this.Name = "Form1";
            this.Text = "XCD Commander";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbPort;
        public System.Windows.Forms.ComboBox cbRate;
        private System.Windows.Forms.Button bConnect;
        private System.Windows.Forms.Button bDisconnect;
        private System.Windows.Forms.Label lDevice;
        private System.Windows.Forms.Button bWatch;
        private System.Windows.Forms.Button bFlashData;
        private System.Windows.Forms.Button bServoTuning;
        private System.Windows.Forms.Button bOpenLoop;
        private System.Windows.Forms.Button bControl;
        private System.ComponentModel.BackgroundWorker bgStatusReader;
    }
}
