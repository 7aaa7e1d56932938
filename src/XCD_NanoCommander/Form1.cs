using System;
using System.IO.Ports;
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
        }

        public static bool IsXcd2Family()
        {
            return Xcd2Controller.GetDeviceType().DevFamily == Xcd2Controller.DeviceFamily.FamilyXcd2;
        }

        public static void ResetStatus()
        {
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            cbPort.Items.AddRange(SerialPort.GetPortNames());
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
            int options = Compiler.GVL_USER;
            if (IsXcd2Family())
                options |= Compiler.GVL_NG58 | Compiler.GVL_GYRO | Compiler.GVL_BRGE;
            Compiler.BuildtVarList(out names, out ids, (ushort)options);
            SetConnected(true);
        }

        private void bDisconnect_Click(object sender, EventArgs e)
        {
            Xcd2Controller.CommClose();
            lDevice.Text = "Not connected";
            SetConnected(false);
        }

        private void bWatch_Click(object sender, EventArgs e)
        {
            new XCD2_NanoCommander.FormWacthWindow().Show(this);
        }

        private void bFlashData_Click(object sender, EventArgs e)
        {
            new FormInitData(IsXcd2Family()).Show(this);
        }

        private void SetConnected(bool connected)
        {
            bConnect.Enabled = !connected;
            bDisconnect.Enabled = connected;
            bWatch.Enabled = connected;
            bFlashData.Enabled = connected;
        }
    }
}
