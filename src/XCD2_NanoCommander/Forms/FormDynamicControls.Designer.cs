namespace XCD2_NanoCommander.Forms
{
    partial class FormDynamicControls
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
            this.fpTest = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // fpTest
            // 
            this.fpTest.AutoScroll = true;
            this.fpTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpTest.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fpTest.Location = new System.Drawing.Point(0, 0);
            this.fpTest.Name = "fpTest";
            this.fpTest.Size = new System.Drawing.Size(553, 381);
            this.fpTest.TabIndex = 3;
            this.fpTest.WrapContents = false;
            this.fpTest.Resize += new System.EventHandler(this.fpTest_Resize);
            // 
            // FormDynamicControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 381);
            this.Controls.Add(this.fpTest);
            this.Name = "FormDynamicControls";
            this.Text = "FormDynamicControls";
            this.Load += new System.EventHandler(this.FormDynamicControls_Load);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.FlowLayoutPanel fpTest;

    }
}
