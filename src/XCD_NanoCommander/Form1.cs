/*
 * Runs the main window. On load it lists serial ports plus any IIC and SPI adapters. On Connect it
 * probes the chosen port, opens it, reads and shows the device identity, and starts a background
 * loop that polls two status variables. The window buttons are enabled only while connected.
 * Disconnect closes the owned windows, stops the loop and only then closes the port, so the loop
 * is not reading while the port shuts.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using XCD_Commander;

namespace XCD_NanoCommander
{
    /// <summary>
    /// The main window: chooses the port and rate, connects to the device, shows its identity
    /// and opens the other windows. Its constructor opens nothing, because the firmware upgrade
    /// creates a throwaway instance only to read cbRate.
    /// </summary>
    public partial class Form1 : Form
    {
        public static Xcd2Controller Xcd2Controller = new Xcd2Controller();

        public Form1()
        {
            InitializeComponent();
            // Loads the rate that bConnect_Click saved, passing the current text (115200 from the
            // designer) as the last argument.
            cbRate.Text = Configuration.Xml.Config.GetData("Main", "Connection", "Rate", cbRate.Text);
        }

        public static bool IsXcd2Family()
        {
            return Xcd2Controller.GetDeviceType().DevFamily == Xcd2Controller.DeviceFamily.FamilyXcd2;
        }

        /// <summary>
        /// The event is auto-reset: several Set calls made before the reader waits wake it only
        /// once, then the event clears.
        /// </summary>
        private static AutoResetEvent statusWake = new AutoResetEvent(false);

        /// <summary>
        /// Makes the status reader read again at once instead of waiting out its period.
        /// </summary>
        public static void ResetStatus()
        {
            statusWake.Set();
        }

        /// <summary>
        /// Reads the raw bits of vars 900 and 901 every StatusUpdatePeriod of the open windows
        /// (the smaller one) and hands them, or null when the read fails, to those windows.
        /// </summary>
        private void bgStatusReader_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!bgStatusReader.CancellationPending)
            {
                uint[] status = null;
                lock ("bgStatusReader")
                {
                    // Vars 900 and 901 come back as floats. The block copy moves their 8 bytes
                    // unchanged into two uints, so the windows get raw bit patterns rather than
                    // converted numbers.
                    float[] vals = Xcd2Controller.ReadVars(new ushort[] { 900, 901 });
                    if (vals != null)
                    {
                        status = new uint[2];
                        Buffer.BlockCopy(vals, 0, status, 0, 8);
                    }
                }
                // ProgressChanged runs on the thread that started the worker, so handing the
                // status to windows there is done on the UI thread. A null status means the read
                // failed.
                bgStatusReader.ReportProgress(0, status);
                // The wait lasts the shorter of the two windows' periods, or less when ResetStatus
                // is called. After CancelAsync, ResetStatus ends this wait so the loop can see
                // CancellationPending at once.
                statusWake.WaitOne(Math.Min(FormServoTuning.StatusUpdatePeriod, FormOpenLoop.StatusUpdatePeriod));
            }
        }

        private void bgStatusReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is FormServoTuning)
                    ((FormServoTuning)form).StatusChanged((uint[])e.UserState);
                else if (form is FormOpenLoop)
                    ((FormOpenLoop)form).StatusChanged((uint[])e.UserState);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            cbPort.Items.AddRange(SerialPort.GetPortNames());
            // Adds one entry per adapter found, named by its index, for example "IIC 0".
            for (uint i = 0; i < Communication.SilabsIIC_FindAdapters(); i++)
                cbPort.Items.Add("IIC " + i);
            for (uint i = 0; i < Communication.SilabsSpi_FindAdapters(); i++)
                cbPort.Items.Add("Spi " + i);
            if (cbPort.Items.Count > 0)
                cbPort.SelectedIndex = 0;
        }

        private void bConnect_Click(object sender, EventArgs e)
        {
            string port = cbPort.Text;
            int rate = int.Parse(cbRate.Text);
            int status = Xcd2Controller.TestPort(port, rate);
            if (status == Communication.PortStatusBusy)
            {
                MessageBox.Show("Port busy or cannot be opened: " + port);
                return;
            }
            if (status == Communication.PortStatusUnknown)
            {
                MessageBox.Show("No device answers on " + port);
                return;
            }

            byte[] version = new byte[4], deviceType = new byte[2], appVersion = new byte[4], reply;
            uint serial = 0;
            Xcd2Controller.comname = port;
            // If opening the port or the version query fails, the port is closed again and the
            // form stays disconnected.
            if (!Xcd2Controller.CommOpen(rate) || !Xcd2Controller.GetVersion(ref version, ref serial, ref deviceType, ref appVersion, out reply))
            {
                Xcd2Controller.CommClose();
                MessageBox.Show("No device answers on " + port);
                return;
            }
            lDevice.Text = string.Format("Firmware {0}  Serial {1}  {2} {3}  Axes {4}", string.Join(".", version), serial,
                Xcd2Controller.GetDeviceType().DevFamily, Xcd2Controller.GetDeviceType().DevType, Xcd2Controller.GetAxisNum());

            string[] names;
            ushort[] ids;
            // For XCD2-family devices, three more variable groups are added to the user variables
            // in the built list.
            int options = Compiler.GVL_USER;
            if (IsXcd2Family())
                options |= Compiler.GVL_NG58 | Compiler.GVL_GYRO | Compiler.GVL_BRGE;
            Compiler.BuildVarList(out names, out ids, (ushort)options);
            // The rate is saved only after a device has answered, so the next start offers a rate
            // that worked.
            Configuration.Xml.Config.AddData("Main", "Connection", "Rate", cbRate.Text);
            SetConnected(true);
            bgStatusReader.RunWorkerAsync();
        }

        private void bDisconnect_Click(object sender, EventArgs e)
        {
            foreach (Form window in OwnedForms)
                window.Close();
            bgStatusReader.CancelAsync();
            ResetStatus();
            // DoEvents keeps the UI thread processing messages, which the worker needs to deliver
            // pending progress and finish, so IsBusy can become false.
            while (bgStatusReader.IsBusy)
                Application.DoEvents();
            Xcd2Controller.CommClose();
            lDevice.Text = "Not connected";
            SetConnected(false);
        }

        private void bWatch_Click(object sender, EventArgs e)
        {
            new XCD2_NanoCommander.FormWatchWindow().Show(this);
        }

        private void bFlashData_Click(object sender, EventArgs e)
        {
            new FormInitData(IsXcd2Family()).Show(this);
        }

        private void bServoTuning_Click(object sender, EventArgs e)
        {
            new FormServoTuning(Xcd2Controller).Show(this);
            // Wakes the reader so the new window gets a status right away instead of after a full
            // period.
            ResetStatus();
        }

        private void bOpenLoop_Click(object sender, EventArgs e)
        {
            new FormOpenLoop().Show(this);
            ResetStatus();
        }

        private void bControl_Click(object sender, EventArgs e)
        {
            new XCD2_NanoCommander.FormXcd2Control((byte)Xcd2Controller.GetDeviceType().DevType, Xcd2Controller).Show(this);
        }

        private void SetConnected(bool connected)
        {
            bConnect.Enabled = !connected;
            bDisconnect.Enabled = connected;
            bWatch.Enabled = connected;
            bFlashData.Enabled = connected;
            bServoTuning.Enabled = connected;
            bOpenLoop.Enabled = connected;
            // Control is enabled only for XCD2-family devices.
            bControl.Enabled = connected && IsXcd2Family();
        }
    }
}
