/*
 * Fills a Windows Forms dialog with settings read from an XCD2 controller and sends the user's
 * edits back to it. The constructor that takes a controller stores it and allows operation-mode
 * writes. UpdateComponentsData must then run once: it queries the device type, axis count, encoder
 * filter, gyro, camera and power-save state, and removes the tabs that do not apply. While it
 * fills controls it holds the controller's DisableWrite flag true, and change handlers raised by
 * those assignments still run. Gyro orientation and drift values live in the shared
 * GyroConfigValues array, appear in two grids, and are written back nine at a time when a cell
 * edit ends. The remaining handlers each send one command or register access and show its result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static XCD_Commander.Communication;
using XCD_NanoCommander;

namespace XCD2_NanoCommander
{
    public partial class FormXcd2Control : Form
    {
        #region MembersAndDefinitions
        /// <summary>
        /// Axis count from the device. It is 1 after the parameterless constructor and 0 after the
        /// controller constructor, until UpdateComponentsData reads it.
        /// </summary>
        private int AxisNum;
        /// <summary>
        /// Start index of each block in GyroConfigValues and GyroVars. Orientation uses 0 to 8 as a
        /// 3 by 3 matrix, drift uses 9 to 17 as three rows of three coefficients, and 0x12 (18)
        /// holds the drift enable flag, which counts as on when it equals 1.
        /// </summary>
        private const int iGyroOrient = 0x0000;
        private const int iGyroDrift = 0x0009;
        private const int iGyroDriftEn = 0x0012;

        private const int iBqVars = 0x0001;
        private const int iPeriod = 0x0006;

        /// <summary>
        /// Static, so every instance shares it. UpdateComponentsData resizes it to
        /// EncoderBiQuadVars.Length and fills only index 6 from the device, leaving the other
        /// entries 0.
        /// </summary>
        private static float[] TuneValues;

        private string UpgradeFileName;

        /// <summary>
        /// Null after the parameterless constructor, so any handler that reaches this field needs
        /// the controller constructor.
        /// </summary>
        private Xcd2Controller Xcd2Controller = null;
        /// <summary>
        /// Gates cbOperMode_SelectedIndexChanged. It is set true only by the controller
        /// constructor, so a form built without a controller never sends operation-mode writes.
        /// </summary>
        private bool EnableControlModeChange = false;
        /// <summary>
        /// Stays None unless an S707 reports a camera. bCamWrite_Click uses it to choose how the
        /// bypass payload is packed.
        /// </summary>
        private CamType ConnectedCamType = CamType.None;

        private System.Windows.Forms.Timer dt;
        private System.Diagnostics.Stopwatch sw; 
        #endregion MembersAndDefinitions

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tbPnTApp;
        private System.Windows.Forms.TabPage tbTechnician;
        private System.Windows.Forms.TabPage tbBode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tbSwUpgrade;
        private System.Windows.Forms.TabPage tbCameraAc;
        private System.Windows.Forms.Panel pActiveCam;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.NumericUpDown nudAEX;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.NumericUpDown nud3DNRWeightLevel;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown nud3DNRWeightFactor;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown nud3DNRLevel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox cb3DNRAuto;
        private System.Windows.Forms.CheckBox cb3DNREnabled;
        private System.Windows.Forms.NumericUpDown nudCvbs;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cbShutter;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox cbKeyListener;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.NumericUpDown nudLaserFreq;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox cbLaserEnabled;
        private System.Windows.Forms.NumericUpDown nudLaserPower;
        private System.Windows.Forms.TrackBar tbLaserPower;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbOperMode;
        private XCD2_NanoCommander.Components.BallTracker btVel;
        private System.Windows.Forms.NumericUpDown nudVelX;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudVelY;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nudMaxVel;
        private System.Windows.Forms.Button bRefresh;
        private System.Windows.Forms.Button bDynamicComm;
        private System.Windows.Forms.TabPage tbGyro;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nudGyroCalib;
        private System.Windows.Forms.CheckBox cbGyroDrift;
        private System.Windows.Forms.Button bGyroCalibration;
        private System.Windows.Forms.Button bCheckGyro;
        private System.Windows.Forms.TextBox tbGyroType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.CheckBox cbHex;
        private System.Windows.Forms.NumericUpDown nudGyroRead;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button bDBGGyroRead;
        private System.Windows.Forms.NumericUpDown nudGyroData;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nudGyroReg;
        private System.Windows.Forms.Button bDBGGyroWrite;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabPage tbCameraTh;
        private System.Windows.Forms.GroupBox gbCameraType;
        private System.Windows.Forms.Button bCheckCamAc;
        private System.Windows.Forms.TextBox tbCamAcType;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel pQuarkCam;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.CheckBox cbAzEl10Sec;
        private System.Windows.Forms.CheckBox cbAzElOverlay;
        private System.Windows.Forms.CheckBox cbAzElFont;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox cbCross10Sec;
        private System.Windows.Forms.CheckBox cbCrossOverlay;
        private System.Windows.Forms.CheckBox cbCrossFont;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbHotIsBlack;
        private System.Windows.Forms.RadioButton rbHotIsWhite;
        private System.Windows.Forms.CheckBox cbHot10Sec;
        private System.Windows.Forms.CheckBox cbHotOverlay;
        private System.Windows.Forms.CheckBox cbHotFont;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ComboBox cbOrientation;
        private System.Windows.Forms.CheckBox cbOrientation10Sec;
        private System.Windows.Forms.CheckBox cbOrientationOverlay;
        private System.Windows.Forms.CheckBox cbOrientationFont;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.ComboBox cbFov;
        private System.Windows.Forms.CheckBox cbFov10Sec;
        private System.Windows.Forms.CheckBox cbFovOverlay;
        private System.Windows.Forms.CheckBox cbFovFont;
        private System.Windows.Forms.TrackBar tbZoom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button bNucSave;
        private System.Windows.Forms.NumericUpDown nudSNN;
        private System.Windows.Forms.CheckBox cbSNN;
        private System.Windows.Forms.Button bNUC;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Button bCheckCamTh;
        private System.Windows.Forms.TextBox tbCamThType;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TabPage tbCameraDebug;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.GroupBox groupBox16;
        internal System.Windows.Forms.Button bCamRun;
        internal System.Windows.Forms.Button ButtonBrowseScript;
        internal System.Windows.Forms.TextBox textBoxScript;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.NumericUpDown udCamData;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox cbCamHex;
        private System.Windows.Forms.NumericUpDown udCamRead;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button bCamRead;
        private System.Windows.Forms.NumericUpDown udCamDev;
        private System.Windows.Forms.Label lCamDev;
        private System.Windows.Forms.NumericUpDown udCamReg;
        private System.Windows.Forms.Button bCamWrite;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox tboxFileName;
        private System.Windows.Forms.Button bLoadFile;
        private System.Windows.Forms.Panel panelUpgradeStatus;
        private System.Windows.Forms.ProgressBar UpgradeBar;
        private System.Windows.Forms.Label UpgradeStatus;
        private System.Windows.Forms.Button bStartUpgrade;
        private System.ComponentModel.BackgroundWorker bgUpgradeThread;
        private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.ComboBox cbOrientationActive;
        private System.Windows.Forms.CheckBox cbOrientation10SecActive;
        private System.Windows.Forms.CheckBox cbOrientationOverlayActive;
        private System.Windows.Forms.CheckBox cbOrientationFontActive;
        private System.Windows.Forms.GroupBox gpEncoderFilter;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shows the encoder biquad read in UpdateComponentsData; it is switched to Low-Pass before
        /// the factors are loaded into it.
        /// </summary>
        private XCD_NanoCommander.Biquad encoderFilter;
        private System.Windows.Forms.ComboBox cbEncoderFilterAxis;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TabControl tbcGyroConfig;
        private System.Windows.Forms.TabPage tbOrient;
        private System.Windows.Forms.TabPage tbDrift;
        /// <summary>
        /// Drift grid built by BuildGyroDriftConfigTable; its coefficient columns stay editable.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvGyroDrift;
        /// <summary>
        /// Orientation grid built by BuildGyroOrientConfigTable; it stays read-only until
        /// cbGyroOrientWr is checked.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvGyroOrient;
        private System.Windows.Forms.CheckBox cbGyroOrientWr;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.GroupBox groupBox18;
        private Be.Windows.Forms.HexBox hbBrgRx;
        private System.Windows.Forms.Button bBrgRxRead;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.TabControl tcBrgConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ComboBox cbBrgChannel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbBrgSpiClk;
        private System.Windows.Forms.CheckBox cbBrgSpiPha;
        private System.Windows.Forms.CheckBox cbBrgSpiPol;
        private System.Windows.Forms.CheckBox cbBrgSpiMst;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.NumericUpDown nudBrgBuffSize;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.CheckBox cbBrgHeader;
        private Be.Windows.Forms.HexBox hbBrgTxHeader;
        private Be.Windows.Forms.HexBox hbBrgTx;
        private System.Windows.Forms.Button bBrgTxSend;
        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.Button bBrgTran;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button bBrgWrite;
        private System.Windows.Forms.Button bBrgRead;
        private System.Windows.Forms.NumericUpDown nudBrgWrite;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.NumericUpDown nudBrgRead;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox cbBrgUartMst;
        private System.Windows.Forms.CheckBox cbBrgUartSbs;
        private System.Windows.Forms.CheckBox cbBrgUartDw9;
        private System.Windows.Forms.ComboBox cbBrgUartParity;
        private System.Windows.Forms.CheckBox cbBrgI2cMst;
        private System.Windows.Forms.CheckBox cbBrgI2cAAM;
        private System.Windows.Forms.ComboBox cbBrgI2cClk;
        private System.Windows.Forms.ComboBox cbBrgUartClk;
        private System.Windows.Forms.TabPage tpBridge;
        private System.Windows.Forms.NumericUpDown nmBrgI2cAddr;
        private System.Windows.Forms.TabPage tpPowerSave;
        private System.Windows.Forms.Label labelPowerSave;
        private System.Windows.Forms.Button buttonPowerSaveEnableDisable;
        private System.Windows.Forms.Label labelPowerSaveMode;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button8;
        #endregion Controls

        /// <summary>
        /// No controller is attached, and EnableControlModeChange stays false. AxisNum starts at 1
        /// until UpdateComponentsData reads it from the device.
        /// </summary>
        public FormXcd2Control()
        {
            InitializeComponent();
            AxisNum = 1;
        }

        /// <summary>
        /// Adds WS_EX_COMPOSITED to the window's extended style, so Windows paints the form and all
        /// its child controls together through an off-screen buffer. This cuts flicker when many
        /// controls and the owner-drawn tabs repaint at once.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams baseParams = base.CreateParams;

                baseParams.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED

                return baseParams;
            }
        }

        /// <summary>
        /// Keeps the given controller, allows operation-mode writes and widens the form to 965
        /// pixels. Nothing is read from the device here, so controls show designer defaults until
        /// UpdateComponentsData runs.
        /// </summary>
        public FormXcd2Control(byte DevType, Xcd2Controller Xcd2Controller)
        {
            InitializeComponent();
            this.Xcd2Controller = Xcd2Controller;
            EnableControlModeChange = true;
            this.Width = 965;
        }

        public void UpdateComponentsData()
        {
            // Shared out value for the single-byte camera getters below.
            byte val;
            Xcd2Controller.sDeviceID devInfo = this.Xcd2Controller.GetDeviceType();
            // From here to the reset near the end, every control assignment runs with DisableWrite
            // true. The flag goes back to false only after the last read.
            this.Xcd2Controller.DisableWrite = true;

            AxisNum = this.Xcd2Controller.GetAxisNum();

            // Only S707 and S750 keep the tbPnTApp and camera pages, and only they get the
            // operation mode and encoder filter loaded.
            if (devInfo.DevType == Xcd2Controller.DeviceType.DevType_S707 ||
                devInfo.DevType == Xcd2Controller.DeviceType.DevType_S750)
            {
                
                // cbOperMode_SelectedIndexChanged is gated by EnableControlModeChange, not by
                // DisableWrite. With the device constructor, this assignment also reaches
                // SetOperationMode.
                cbOperMode.SelectedIndex = this.Xcd2Controller.GetOperationMode();
                
                // The encoder filter is always loaded for axis 0. Seven variables from
                // EncoderBiQuadVars are read, each paired with axis 0, so EncoderBiQuadVars needs
                // at least seven entries.
                cbEncoderFilterAxis.SelectedIndex = 0;
                encoderFilter.SetBqType("Low-Pass");
                TuneValues = new float[EncoderBiQuadVars.Length];
                List<ushort> varsList = new List<ushort>();
                List<int> axisList = new List<int>();
                for (int i = 0; i < 7; i++)
                {
                
                    varsList.Add(EncoderBiQuadVars[i]);
                    axisList.Add(0);
                }

                // If the read fails, res is null and the filter keeps only its Low-Pass type. On
                // success, res[0] equal to 1 makes the last SetBqFactors argument true, and res[6]
                // goes both to the filter and to TuneValues[6].
                float[] res = Form1.Xcd2Controller.ReadVarsAxis(varsList.ToArray(), axisList.ToArray());
                if (res != null)
                {
                    encoderFilter.SetBqFactors(res, 1, res[6], res[0] == 1);
                    TuneValues[6] = res[6];
                }
            }
            else
            {
                // Other device types lose the tbPnTApp page and all three camera pages. The camera
                // branch below also needs an S707, so nothing brings these pages back.
                tcMain.TabPages.Remove(tbPnTApp);
                tcMain.TabPages.Remove(tbCameraDebug);
                tcMain.TabPages.Remove(tbCameraTh);
                tcMain.TabPages.Remove(tbCameraAc);
            }

            int gyroType = 0;
            // If no gyro is reported, the gyro page is removed and GyroConfigValues is neither
            // read nor shown.
            if (this.Xcd2Controller.GetGyroType(ref gyroType))
            {
                // The returned int is cast through byte, so only its low 8 bits pick the GyroType
                // name; a value with no name prints as its number.
                tbGyroType.Text = ((GyroType)(byte)gyroType).ToString();

                List<ushort> gyroVarsList = new List<ushort>();                
                for (int i = 0; i < GyroVars.Length; i++)                                
                    gyroVarsList.Add(GyroVars[i]);                
                // GyroConfigValues is overwritten only when the read returns exactly one value per
                // GyroVars entry. On null or a short reply it keeps whatever it already held, and
                // the grids show that.
                float[] res = Form1.Xcd2Controller.ReadVars(gyroVarsList.ToArray());
                if (res != null && res.Length == GyroVars.Length)                
                    for (int i = 0; i < GyroConfigValues.Length; i++) GyroConfigValues[i] = res[i];                                

                // Each table is built with its tab selected, and tbOrient is left selected.
                // dgvGyroXxx_CellEndEdit picks which block to write from the selected tab, not
                // from the grid that raised the event.
                tbcGyroConfig.SelectedTab = tbDrift;
                BuildGyroDriftConfigTable();

                tbcGyroConfig.SelectedTab = tbOrient;
                BuildGyroOrientConfigTable();

                // Index 18 equal to 1 checks the box. A change of Checked raises
                // cbGyroDrift_CheckedChanged, which sends GyroDriftEnabled during loading.
                cbGyroDrift.Checked = GyroConfigValues[iGyroDriftEn] == 1;
            }
            else
            {
                tcMain.TabPages.Remove(tbGyro);
            }

            int camType = 0;
            // Camera settings are read only for an S707 whose camera query succeeds. Otherwise,
            // any camera pages still present stay in place with placeholder text.
            if (devInfo.DevType == Xcd2Controller.DeviceType.DevType_S707 &&
                this.Xcd2Controller.GetCameraType(ref camType))
            {
                // Cast through byte as for the gyro type, so only the low 8 bits choose the
                // CamType.
                ConnectedCamType = (CamType)(byte)camType;
                // bCamWrite_Click uses the device-number input only for ActiveCam, so the input is
                // enabled only then.
                lCamDev.Enabled = ConnectedCamType == CamType.ActiveCam;
                udCamDev.Enabled = ConnectedCamType == CamType.ActiveCam;

                byte val1, val2, val3;
                bool en, f, t;
                ushort period;
                switch (ConnectedCamType)
                {
                    // Thermal camera: the active-camera page is removed and the debug page stays.
                    // Each group below is filled only if its getter reports crSuccessful;
                    // otherwise it keeps its designer values.
                    case CamType.QuarkCam:
                        tcMain.TabPages.Remove(tbCameraAc);
                        tbCamThType.Text = ConnectedCamType.ToString();
                        pQuarkCam.Visible = true;

                        byte[] nucRes = this.Xcd2Controller.GetNuc();
                        if (nucRes != null)
                        {
                            // Bit 3 of the first byte is the SNN flag, and bytes 1 and 2 are the
                            // SNN value in platform byte order. So {0x08, 0x34, 0x12} gives a
                            // checked box and 0x1234 (4660) on a little-endian machine. A reply
                            // shorter than 3 bytes sets 0.
                            cbSNN.Checked = (nucRes[0] & 0x08) != 0;
                            if (nucRes.Length >= 3)
                            {
                                nudSNN.Value = BitConverter.ToUInt16(nucRes, 1);
                            }
                            else
                                nudSNN.Value = 0;
                        }

                        if (this.Xcd2Controller.GetFov(out en, out f, out t, out val) == CommResult.crSuccessful)
                        {
                            // The returned value is used directly as the combo index, so the list
                            // order has to match the device's numbering.
                            cbFov.SelectedIndex = val;
                            cbFovOverlay.Checked = en;
                            cbFovFont.Checked = f;
                            cbFov10Sec.Checked = t;
                        }

                        if (this.Xcd2Controller.GetOrientation(out en, out f, out t, out val) == CommResult.crSuccessful)
                        {
                            cbOrientation.SelectedIndex = val;
                            cbOrientationOverlay.Checked = en;
                            cbOrientationFont.Checked = f;
                            cbOrientation10Sec.Checked = t;
                        }

                        if (this.Xcd2Controller.GetHotAreaCfg(out en, out f, out t, out val) == CommResult.crSuccessful)
                        {
                            // 0 means hot is white; any other value selects hot is black.
                            rbHotIsWhite.Checked = val == 0;
                            rbHotIsBlack.Checked = !rbHotIsWhite.Checked;                            
                            cbHotOverlay.Checked = en;
                            cbHotFont.Checked = f;
                            cbHot10Sec.Checked = t;
                        }

                        // The crosshair and Ng60 angle getters return only the three flags, with
                        // no selection value.
                        if (this.Xcd2Controller.GetCrosshair(out en, out f, out t) == CommResult.crSuccessful)
                        {
                            cbCrossOverlay.Checked = en;
                            cbCrossFont.Checked = f;
                            cbCross10Sec.Checked = t;
                        }

                        if (this.Xcd2Controller.GetNg60Angles(out en, out f, out t) == CommResult.crSuccessful)
                        {
                            cbAzElOverlay.Checked = en;
                            cbAzElFont.Checked = f;
                            cbAzEl10Sec.Checked = t;
                        }

                        break;
                    // Active camera: the thermal page is removed and the debug page stays. As
                    // above, each group is filled only when its getter succeeds.
                    case CamType.ActiveCam:
                        tcMain.TabPages.Remove(tbCameraTh);
                        pActiveCam.Visible = true;
                        tbCamAcType.Text = ConnectedCamType.ToString();

                        if (this.Xcd2Controller.GetOrientation(out en, out f, out t, out val) == CommResult.crSuccessful)
                        {
                            cbOrientationActive.SelectedIndex = val;
                            cbOrientationOverlayActive.Checked = en;
                            cbOrientationFontActive.Checked = f;
                            cbOrientation10SecActive.Checked = t;
                        }

                        if (this.Xcd2Controller.GetLaserFreq(out val, out period) == CommResult.crSuccessful)
                        {
                            // Bit 3 of the laser byte is the enable flag. A period of 0 leaves the
                            // frequency input at its previous value.
                            cbLaserEnabled.Checked = ((val & 0x08) > 0);
                            if (period > 0)
                                nudLaserFreq.Value = period;
                        }

                        if (this.Xcd2Controller.GetLaserPower(out val) == CommResult.crSuccessful)
                        {
                            // A power value below the input's Minimum is raised to that Minimum
                            // instead of being assigned; for example, 0 with a Minimum of 1 shows
                            // 1.
                            if (val < nudLaserPower.Minimum)
                                nudLaserPower.Value = nudLaserPower.Minimum;
                            else
                                nudLaserPower.Value = val;
                        }

                        if (this.Xcd2Controller.GetShutter(out val) == CommResult.crSuccessful)
                        {
                            // Two codes map to fixed entries: 0x0F to index 9 and 0x1F to index
                            // 10. Any other code is used as the index itself, so 3 selects entry
                            // 3.
                            switch (val)
                            {
                                case 0xf: cbShutter.SelectedIndex = 9; break;
                                case 0x1f: cbShutter.SelectedIndex = 10; break;
                                default: cbShutter.SelectedIndex = val; break;
                            }
                        }

                        if (this.Xcd2Controller.GetAex(out val) == CommResult.crSuccessful)
                            nudAEX.Value = val;

                        if (this.Xcd2Controller.GetCvbs(out val) == CommResult.crSuccessful)
                            nudCvbs.Value = val;

                        // The two flags fill the enable and auto boxes, and the three bytes set
                        // level, weight factor and weight level, in that order.
                        if (this.Xcd2Controller.Get3Dnr(out en, out f, out val1, out val2, out val3) == CommResult.crSuccessful)
                        {
                            cb3DNREnabled.Checked = en;
                            cb3DNRAuto.Checked = f;
                            nud3DNRLevel.Value = val1;
                            nud3DNRWeightFactor.Value = val2;
                            nud3DNRWeightLevel.Value = val3;
                        }
                        break;
                    // Any other camera type removes the active-camera and debug pages and keeps
                    // the thermal page.
                    default:
                        tcMain.TabPages.Remove(tbCameraAc);
                        tcMain.TabPages.Remove(tbCameraDebug);
                        pActiveCam.Visible = false;
                        break;
                }
            }
            else
            {
                // No page is removed in this branch; only the active-camera type box shows the
                // placeholder.
                tbCamAcType.Text = "None *";
            }

            ReadPowerSaveMode();

            // The Bode page is removed for every device.
            tcMain.TabPages.Remove(tbBode);

            // Writes are allowed again only after every control is filled. The upgrade panel and
            // status label start hidden.
            this.Xcd2Controller.DisableWrite = false;
            panelUpgradeStatus.Visible = false;
            lStatus.Visible = false;
        }

        /// <summary>
        /// Fills the orientation grid from GyroConfigValues[0..8] in row-major order: row i, sensor
        /// column j reads index i*3+j, so GRAW Y under Sensor Z reads 1*3+2 = 5. All columns start
        /// read-only until cbGyroOrientWr_CheckedChanged lifts that.
        /// </summary>
        private void BuildGyroOrientConfigTable()
        {
            DataTable gyroOrientTbl = new DataTable();
            gyroOrientTbl.Columns.Add("Name", typeof(System.String));
            gyroOrientTbl.Columns.Add("Sensor X", typeof(System.Single)).DefaultValue = 0;
            gyroOrientTbl.Columns.Add("Sensor Y", typeof(System.Single)).DefaultValue = 0;
            gyroOrientTbl.Columns.Add("Sensor Z", typeof(System.Single)).DefaultValue = 0;
            // Mono's grid makes columns only for a table bound with them, so the table gets its
            // columns before it is bound. It binds anew when its handle is made, which drops the
            // column settings below, so the handle is made first.
            IntPtr handle = dgvGyroOrient.Handle;
            dgvGyroOrient.DataSource = gyroOrientTbl;
            dgvGyroOrient.Columns["Name"].ReadOnly = true;
            dgvGyroOrient.Columns["Name"].DefaultCellStyle.BackColor = Color.LightGray;
            dgvGyroOrient.Columns["Sensor X"].ReadOnly = true;
            dgvGyroOrient.Columns["Sensor X"].DefaultCellStyle.BackColor = dgvGyroOrient.ColumnHeadersDefaultCellStyle.BackColor;
            dgvGyroOrient.Columns["Sensor Y"].ReadOnly = true;
            dgvGyroOrient.Columns["Sensor Y"].DefaultCellStyle.BackColor = dgvGyroOrient.ColumnHeadersDefaultCellStyle.BackColor;
            dgvGyroOrient.Columns["Sensor Z"].ReadOnly = true;
            dgvGyroOrient.Columns["Sensor Z"].DefaultCellStyle.BackColor = dgvGyroOrient.ColumnHeadersDefaultCellStyle.BackColor;

            int i = 0;
            // 'X' + i++ yields X, Y and Z for the three rows; their sensor cells start at the
            // column default of 0.
            gyroOrientTbl.Rows.Add(new object[] { "GRAW " + ((char)('X' + i++)).ToString() });
            gyroOrientTbl.Rows.Add(new object[] { "GRAW " + ((char)('X' + i++)).ToString() });
            gyroOrientTbl.Rows.Add(new object[] { "GRAW " + ((char)('X' + i++)).ToString() });

            // The grid creates its columns only when it binds to the table, so sizing is set here,
            // after binding.
            foreach (DataGridViewColumn col in dgvGyroOrient.Columns)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }

            // Cell index j+1 skips the Name column.
            for (i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    dgvGyroOrient.Rows[i].Cells[j + 1].Value = GyroConfigValues[i * 3 + j];
                }
            }
        }

        /// <summary>
        /// Sets ReadOnly on every column from the checkbox, Name included. dgvGyroXxx_CellEndEdit
        /// also ignores orientation edits while the box is clear.
        /// </summary>
        private void cbGyroOrientWr_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn col in dgvGyroOrient.Columns)
                col.ReadOnly = !cbGyroOrientWr.Checked;
        }

        /// <summary>
        /// Fills the drift grid from GyroConfigValues[9..17]. Row i is one axis, and columns x^2,
        /// x^1 and x^0 read index 9 + i*3 + j, so GYRO Y's x^0 reads 9 + 3 + 2 = 14. Unlike the
        /// orientation grid, the coefficient columns stay editable.
        /// </summary>
        private void BuildGyroDriftConfigTable()
        {
            DataTable gyroDriftTbl = new DataTable();
            gyroDriftTbl.Columns.Add("Name", typeof(System.String));
            gyroDriftTbl.Columns.Add("x^2", typeof(System.Single)).DefaultValue = 0;
            gyroDriftTbl.Columns.Add("x^1", typeof(System.Single)).DefaultValue = 0;
            gyroDriftTbl.Columns.Add("x^0", typeof(System.Single)).DefaultValue = 0;
            // Mono's grid makes columns only for a table bound with them, so the table gets its
            // columns before it is bound. It binds anew when its handle is made, which drops the
            // column settings below, so the handle is made first.
            IntPtr handle = dgvGyroDrift.Handle;
            dgvGyroDrift.DataSource = gyroDriftTbl;
            dgvGyroDrift.Columns["Name"].ReadOnly = true;
            dgvGyroDrift.Columns["Name"].DefaultCellStyle.BackColor = Color.LightGray;
            // Cell colours come from the orientation grid's header style, so both grids look
            // alike.
            dgvGyroDrift.Columns["x^2"].DefaultCellStyle.BackColor = dgvGyroOrient.ColumnHeadersDefaultCellStyle.BackColor;
            dgvGyroDrift.Columns["x^1"].DefaultCellStyle.BackColor = dgvGyroOrient.ColumnHeadersDefaultCellStyle.BackColor;
            dgvGyroDrift.Columns["x^0"].DefaultCellStyle.BackColor = dgvGyroOrient.ColumnHeadersDefaultCellStyle.BackColor;

            int i = 0;
            gyroDriftTbl.Rows.Add(new object[] { "GYRO " + ((char)('X' + i++)).ToString() });
            gyroDriftTbl.Rows.Add(new object[] { "GYRO " + ((char)('X' + i++)).ToString() });
            gyroDriftTbl.Rows.Add(new object[] { "GYRO " + ((char)('X' + i++)).ToString() });

            for (i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                    dgvGyroDrift.Rows[i].Cells[j + 1].Value = GyroConfigValues[(iGyroDrift + i * 3) + j];                
            }
        }       

        /// <summary>
        /// Runs when a cell edit ends in either gyro grid. It copies the nine cells of the active
        /// block into GyroConfigValues and, if every cell is a float, writes them to the device in
        /// one nine-variable write.
        /// </summary>
        private void dgvGyroXxx_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            float[] vals = new float[9];
            int index;

            // The block comes from the selected inner tab: drift starts at 9, and orientation
            // starts at 0. Orientation edits are skipped entirely unless cbGyroOrientWr is
            // checked.
            if (tbcGyroConfig.SelectedTab == tbDrift)
            {
                index = iGyroDrift;
            }
            else
            {
                index = iGyroOrient;
                if (!cbGyroOrientWr.Checked) return;
            }

            // Check that all values are valid numbers. If not - re-present the saved values
            bool valid = true;              

            for (int i = 0; i < 3 && valid; i++)
            {
                for (int j = 0; j < 3 && valid; j++)
                {
                    object cellValue;
                    if (index == iGyroOrient)
                        cellValue = dgvGyroOrient.Rows[i].Cells[j + 1].Value;
                    else
                        cellValue = dgvGyroDrift.Rows[i].Cells[j + 1].Value;

                    // Cells hold boxed Single values from the typed columns; an emptied cell holds
                    // DBNull and fails this check. The break leaves the inner loop, and valid
                    // stops the outer one.
                    if (!(cellValue is float))
                    {
                        valid = false;
                        break;
                    }
                    float curr = (float)cellValue;
                    
                    // Each valid cell is stored in GyroConfigValues as soon as it is checked.
                    // After a failure, the cells before it keep their new values, and only that
                    // cell and those after it are restored below.
                    vals[i * 3 + j] = GyroConfigValues[index + (i * 3) + j] = curr;                    
                }
            }
            // Write changes to vars and calibration
            if (valid)
            {
                // GyroVars[index..index+8] pairs with vals in the same order, for example
                // GyroVars[9..17] for drift.
                List<ushort> gyroVarsList = new List<ushort>();
                for (int i = 0; i < 9; i++)                
                    gyroVarsList.Add(GyroVars[index + i]);                
                Form1.Xcd2Controller.WriteVars(gyroVarsList.ToArray(), vals);
            }
            else
            {
                // Rewrites the selected block's grid from GyroConfigValues.
                if (tbcGyroConfig.SelectedTab == tbDrift)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 3; j++)                        
                            dgvGyroDrift.Rows[i].Cells[j + 1].Value = GyroConfigValues[iGyroDrift + i * 3 + j];                        
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 3; j++)                        
                            dgvGyroOrient.Rows[i].Cells[j + 1].Value = GyroConfigValues[i * 3 + j];                        
                    }
                }
            }
        }        
        #region MainTab

        /// <summary>
        /// Owner-draws each tcMain tab. The selected tab gets an OldLace fill with 14-pixel bold
        /// black text; the others get the default background with 12-pixel regular text in the
        /// item's fore colour, all centred in the tab rectangle. The brush, font and format are
        /// created on each call and disposed at the end.
        /// </summary>
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics graphics = e.Graphics;            
            Brush _TextBrush;
            TabPage _TabPage = tcMain.TabPages[e.Index];
            Rectangle _TabRect = tcMain.GetTabRect(e.Index);
            Font font;

            if (e.State == DrawItemState.Selected)
            {
                _TextBrush = new SolidBrush(Color.Black);
                graphics.FillRectangle(Brushes.OldLace, e.Bounds);
                font = new System.Drawing.Font("Microsoft Sans Serif", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            }
            else
            {
                _TextBrush = new SolidBrush(e.ForeColor);
                e.DrawBackground();
                font = new System.Drawing.Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            }            

            StringFormat _StringFlags = new StringFormat();
            _StringFlags.Alignment = StringAlignment.Center;
            _StringFlags.LineAlignment = StringAlignment.Center;
            graphics.DrawString(_TabPage.Text, font, _TextBrush, _TabRect, _StringFlags);
            _StringFlags.Dispose();
            font.Dispose();
            _TextBrush.Dispose();
        }

        /// <summary>
        /// The selected index is sent as the mode number, and UpdateComponentsData uses
        /// GetOperationMode's result as the index, so the combo order has to match the device's
        /// numbering.
        /// </summary>
        private void cbOperMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!EnableControlModeChange) return;
            this.Xcd2Controller.SetOperationMode(cbOperMode.SelectedIndex);
        }
        #endregion

        #region DebugsTab
        /// <summary>
        /// Shared by both camera check buttons. A Tag of 1 sends the result to the active-camera
        /// box; any other Tag, including none (Convert.ToInt32 gives 0 for null), sends it to the
        /// thermal box. A failed query shows Error.
        /// </summary>
        private void bCheckCam_Click(object sender, EventArgs e)
        {
            int Id = Convert.ToInt32(((Button)sender).Tag);
            int type = 0;
            string txt;
            if (this.Xcd2Controller.CheckCameraType(ref type))

                txt = ((CamType)(byte)type).ToString();
            else
                txt = "Error";
            if (Id == 1)
                tbCamAcType.Text = txt;
            else
                tbCamThType.Text = txt;
        }
        #endregion

        #region GyroTab

        /// <summary>
        /// Writes the data byte to the register, then reads the same register back into
        /// nudGyroRead. Null is passed as EventArgs because the read handler does not use it.
        /// </summary>
        private void bDBGGyroWrite_Click(object sender, EventArgs e)
        {
            Xcd2Controller.GyroWriteReg((byte)nudGyroReg.Value, (byte)nudGyroData.Value);
            bDBGGyroRead_Click(sender, null);
        }

        private void bDBGGyroRead_Click(object sender, EventArgs e)
        {
            byte data;
            Xcd2Controller.GyroReadReg((byte)nudGyroReg.Value, out data);
            nudGyroRead.Value = data;
        }

        /// <summary>
        /// Switches only the display base of the three register inputs; their values stay the same.
        /// </summary>
        private void cbHex_CheckedChanged(object sender, EventArgs e)
        {
            nudGyroReg.Hexadecimal = cbHex.Checked;
            nudGyroRead.Hexadecimal = cbHex.Checked;
            nudGyroData.Hexadecimal = cbHex.Checked;
        }

        /// <summary>
        /// Queries the gyro type again; a failed query shows Error.
        /// </summary>
        private void bCheckGyro_Click(object sender, EventArgs e)
        {
            int type = 0;
            if (Xcd2Controller.GetGyroType(ref type))
                tbGyroType.Text = ((GyroType)(byte)type).ToString();
            else
                tbGyroType.Text = "Error";
        }

        /// <summary>
        /// Writes two variables in one call: 0x111A gets the input times 1000 and 0x1119 gets 1, so
        /// an input of 2.5 sends 2500.
        /// </summary>
        private void bGyroCalibration_Click(object sender, EventArgs e)
        {
            this.Xcd2Controller.WriteVars(new ushort[] { 0x111A, 0x1119 }, new float[] { (float)(nudGyroCalib.Value * 1000), 1 });
        }

        /// <summary>
        /// Convert.ToByte turns the checkbox state into 1 or 0. This handler also runs when
        /// UpdateComponentsData changes Checked.
        /// </summary>
        private void cbGyroDrift_CheckedChanged(object sender, EventArgs e)
        {
            this.Xcd2Controller.GyroDriftEnabled(Convert.ToByte(this.cbGyroDrift.Checked));
        }
        #endregion

        /// <summary>
        /// Packs three flags into one byte: bit 0 is overlay, bit 1 font and bit 2 ten-second, so
        /// true, false, true gives 0b101 = 5.
        /// </summary>
        private byte BuildOverlayConfig(bool overlay, bool font, bool tenSec)
        {
            return (byte)(Convert.ToByte(overlay) | (Convert.ToByte(font) << 1) | (Convert.ToByte(tenSec) << 2));
        }

        /// <summary>
        /// Sends a bypass write to the camera register in udCamReg, then colours the data box green
        /// on success and red otherwise.
        /// </summary>
        private void bCamWrite_Click(object sender, EventArgs e)
        {
            List<byte> data = new List<byte>();
            // A data value of -1 or below sends the register write with an empty payload.
            if (udCamData.Value > -1)
            {
                // ActiveCam gets two bytes: the device number from udCamDev, then the data as a
                // single byte.
                if (ConnectedCamType == CamType.ActiveCam)
                {
                    data.Add((byte)udCamDev.Value);
                    data.Add((byte)udCamData.Value);
                }
                else
                {
                    // Other cameras get the value as a 16-bit big-endian pair, so 0x1234 becomes
                    // {0x12, 0x34}.
                    data.Add((byte)(((int)udCamData.Value >> 8) & 0xFF));
                    data.Add((byte)((int)udCamData.Value & 0xFF));
                }
            }
            if (this.Xcd2Controller.CameraBypassWrite((byte)udCamReg.Value, data) == CommResult.crSuccessful)
                udCamData.BackColor = Color.Green;
            else
                udCamData.BackColor = Color.Red;
        }
    }
}
