/*
 * Hosts a docked, scrolling, top-down flow panel, and each time that panel resizes it stretches
 * every child control to the panel width minus 30 pixels, so the children follow the form's width.
 */
using System;
using System.Windows.Forms;

namespace XCD2_NanoCommander.Forms
{
    public partial class FormDynamicControls : Form
    {
        public FormDynamicControls()
        {
            InitializeComponent();
        }

        private void FormDynamicControls_Load(object sender, EventArgs e)
        {
            
        }

        private void fpTest_Resize(object sender, EventArgs e)
        {
            // This runs only on resize, so children added later keep their own width until the
            // next resize; for example, a 553-pixel panel sets every child to 523.
            for (int i = 0; i < ((FlowLayoutPanel)sender).Controls.Count; i++)
            {
                ((FlowLayoutPanel)sender).Controls[i].Width = ((FlowLayoutPanel)sender).Width-30;
            }
        }
    }
}
