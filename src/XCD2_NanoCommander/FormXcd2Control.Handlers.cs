/*
 * Event handlers of the controller window turn widget changes into commands on the shared
 * Xcd2Controller: camera registers and overlays, optics, laser, velocity jog, the encoder biquad,
 * the serial bridge channels and power saving. Overlay-style commands pack a selection into bits 3
 * and above of the byte BuildOverlayConfig returns. Paired controls mirror each other so that a
 * change is sent once. The firmware upgrade runs on a BackgroundWorker: the button handler checks
 * the axes and starts it, DoWork splits the file into records and streams them to the boot loader,
 * and ProgressChanged and RunWorkerCompleted update the panel and status label on the window
 * thread. The bridge pages are filled with DisableWrite raised, so filling the controls does not
 * write values back.
 */
using XCD_NanoCommander;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static XCD_Commander.Communication;
using System.IO;
using System.Threading;
using XCD2_NanoCommander.Forms;
using System.ComponentModel;
using System.Drawing;

namespace XCD2_NanoCommander
{
    public partial class FormXcd2Control : Form
    {
        /// <summary>
        /// Reads one camera register through the bypass channel. The result box turns red first and
        /// turns green only when the call succeeds and the first reply byte is 1; otherwise the old
        /// value stays on red. The ActiveCam path passes 1 and the device number; any other type
        /// passes 2 and no device. An ActiveCam value is one byte; other values are two bytes, high
        /// byte first, so a reply of 01 12 34 gives 0x1234.
        /// </summary>
        private void bCamRead_Click(object sender, EventArgs e)
        {
            List<byte> data = new List<byte>();
            udCamRead.BackColor = Color.Red;
            if (Xcd2Controller.CameraBypassRead(
                (byte)udCamReg.Value,
                out data,
                (byte)((ConnectedCamType == CamType.ActiveCam) ? 1 : 2),
                (ConnectedCamType == CamType.ActiveCam) ? (byte?)udCamDev.Value : null)
                == CommResult.crSuccessful)
            {
                if (data[0] == 1)
                {
                    udCamRead.BackColor = Color.Green;
                    if (ConnectedCamType == FormXcd2Control.CamType.ActiveCam)
                        udCamRead.Value = data[1];
                    else
                        udCamRead.Value = data[1] << 8 | data[2];
                }
            }
        }
        /// <summary>
        /// Switches all four register boxes together, so address, device, data and read value
        /// always show in the same base.
        /// </summary>
        private void cbCamHex_CheckedChanged(object sender, EventArgs e)
        {
            udCamReg.Hexadecimal = cbCamHex.Checked;
            udCamRead.Hexadecimal = cbCamHex.Checked;
            udCamDev.Hexadecimal = cbCamHex.Checked;
            udCamData.Hexadecimal = cbCamHex.Checked;
        }

        private void bCamRun_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the zoom slider on the chosen field of view and sends that view with the overlay
        /// flags. The index starts at bit 3, so index 2 ORs in 0x10.
        /// </summary>
        private void cbFov_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbZoom.Value = cbFov.SelectedIndex;
            byte cmd = BuildOverlayConfig(cbFovOverlay.Checked, cbFovFont.Checked, cbFov10Sec.Checked);
            cmd |= (byte)(cbFov.SelectedIndex << 3);
            Xcd2Controller.SetFov(cmd);
        }

        private void tbZoom_Scroll(object sender, EventArgs e)
        {
            // Changing SelectedIndex raises cbFov_SelectedIndexChanged, which sends the command.
            // That handler sets tbZoom.Value from code, which raises no Scroll, so the pair does
            // not loop.
            cbFov.SelectedIndex = tbZoom.Value;
        }

        /// <summary>
        /// A change to any overlay, font or 10-second box resends the whole FOV byte, because the
        /// flags and the index travel together.
        /// </summary>
        private void cbFovOverlayClick(object sender, EventArgs e)
        {
            cbFov_SelectedIndexChanged(sender, null);
        }

        /// <summary>
        /// Uses the same byte layout as the FOV command: overlay flags from BuildOverlayConfig and
        /// the orientation index from bit 3 up.
        /// </summary>
        private void cbOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte cmd = BuildOverlayConfig(cbOrientationOverlay.Checked, cbOrientationFont.Checked, cbOrientation10Sec.Checked);
            cmd |= (byte)(cbOrientation.SelectedIndex << 3);
            Xcd2Controller.SetOrientation(cmd);
        }
        /// <summary>
        /// A second set of controls sends the same SetOrientation command from its own flags and
        /// index, so the last set changed decides what the camera holds.
        /// </summary>
        private void cbOrientationActive_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte cmd = BuildOverlayConfig(cbOrientationOverlayActive.Checked, cbOrientationFontActive.Checked, cbOrientation10SecActive.Checked);
            cmd |= (byte)(cbOrientationActive.SelectedIndex << 3);
            Xcd2Controller.SetOrientation(cmd);
        }

        private void cbOrientationOverlayClick(object sender, EventArgs e)
        {
            cbOrientation_SelectedIndexChanged(sender, null);
        }

        /// <summary>
        /// Bit 3 is set when rbHotIsBlack is checked; for example, all flags clear with black
        /// selected gives 0x08.
        /// </summary>
        private void cbHotAreaChanged(object sender, EventArgs e)
        {
            byte cmd = BuildOverlayConfig(cbHotOverlay.Checked, cbHotFont.Checked, cbHot10Sec.Checked);
            cmd |= (byte)(Convert.ToByte(rbHotIsBlack.Checked) << 3);
            Xcd2Controller.SetHotAreaCfg(cmd);
        }

        private void cbHotAreaOverlayChanged(object sender, EventArgs e)
        {
            cbHotAreaChanged(sender, null);
        }

        private void bNUC_Click(object sender, EventArgs e)
        {
            Xcd2Controller.SetNuc();
        }

        private void bNucSave_Click(object sender, EventArgs e)
        {
            Xcd2Controller.SaveNuc();
        }

        /// <summary>
        /// Sends SetNuc with 8 as the first argument, the checkbox as 0 or 1 and the box value as a
        /// ushort. The value box resends through this handler, so both values always go together.
        /// </summary>
        private void cbSNN_CheckedChanged(object sender, EventArgs e)
        {
            Xcd2Controller.SetNuc(8, Convert.ToByte(cbSNN.Checked), Convert.ToUInt16(nudSNN.Value));
        }

        private void nudSNN_ValueChanged(object sender, EventArgs e)
        {
            cbSNN_CheckedChanged(sender, null);
        }

        /// <summary>
        /// The crosshair and angle overlays send only the flag byte, with no selection bits above
        /// it.
        /// </summary>
        private void cbCrossOverlayChanged(object sender, EventArgs e)
        {
           Xcd2Controller.SetCrosshair(BuildOverlayConfig(cbCrossOverlay.Checked, cbCrossFont.Checked, cbCross10Sec.Checked));
        }
        private void cbAzElOverlayChanged(object sender, EventArgs e)
        {
            Xcd2Controller.SetNg60Angles(BuildOverlayConfig(cbAzElOverlay.Checked, cbAzElFont.Checked, cbAzEl10Sec.Checked));
        }

        /// <summary>
        /// Enter in a 3DNR number box sends the filter settings at once, through the same handler
        /// as the checkboxes.
        /// </summary>
        private void nudNDR_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
                cb3DNR_CheckedChanged(sender, null);
        }
        /// <summary>
        /// Enabled becomes bit 3 and Auto becomes bit 4 of the first byte, so both checked gives
        /// 0x18. Level, weight factor and weight level follow as single bytes.
        /// </summary>
        private void cb3DNR_CheckedChanged(object sender, EventArgs e)
        {
            Xcd2Controller.Set3Dnr(
                (byte)((Convert.ToByte(cb3DNREnabled.Checked) | (Convert.ToByte(cb3DNRAuto.Checked) << 1)) << 3),
                    (byte)nud3DNRLevel.Value, (byte)nud3DNRWeightFactor.Value, (byte)nud3DNRWeightLevel.Value);
        }

        /// <summary>
        /// Each OSD button's Tag holds its key code, shifted to bit 3 like the other camera
        /// commands. Convert.ToByte gives 0 for a null Tag and throws for a Tag that is not a
        /// number.
        /// </summary>
        private void buttonOsd_Click(object sender, EventArgs e)
        {
            int tag = Convert.ToByte(((Button)sender).Tag);
            Xcd2Controller.SetOsd((byte)(tag << 3));
        }

        /// <summary>
        /// Arrow keys and Enter act as OSD keys only when the listener box is checked, an ActiveCam
        /// is connected and the camera tab is shown. The codes are left 1, right 2, up 3, down 4
        /// and enter 5, each shifted by 3 like the buttons.
        /// </summary>
        private void Xcd2Control_KeyUp(object sender, KeyEventArgs e)
        {
            if (cbKeyListener.Checked && ConnectedCamType == CamType.ActiveCam && tcMain.SelectedTab == tbCameraAc)
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        Xcd2Controller.SetOsd(3 << 3);
                        break;
                    case Keys.Down:
                        Xcd2Controller.SetOsd(4 << 3);
                        break;
                    case Keys.Left:
                        Xcd2Controller.SetOsd(1 << 3);
                        break;
                    case Keys.Right:
                        Xcd2Controller.SetOsd(2 << 3);
                        break;
                    case Keys.Enter:
                        Xcd2Controller.SetOsd(5 << 3);
                        break;
                }
            }
        }
        /// <summary>
        /// The laser enable flag goes in bit 3 of the first byte and the frequency is sent as a
        /// ushort. The enable checkbox resends through this handler.
        /// </summary>
        private void nudLaserFreq_ValueChanged(object sender, EventArgs e)
        {
            Xcd2Controller.SetLaserFreq((byte)(Convert.ToByte(cbLaserEnabled.Checked) << 3), (ushort)nudLaserFreq.Value);
        }

        private void tbLaserPower_Scroll(object sender, EventArgs e)
        {
            // Setting the number box raises its ValueChanged, which sends the power. That handler
            // sets the slider from code, which raises no Scroll, so each move sends one command.
            nudLaserPower.Value = tbLaserPower.Value;
        }

        private void nudLaserPower_ValueChanged(object sender, EventArgs e)
        {
            tbLaserPower.Value = (int)nudLaserPower.Value;
            // The power is sent with 0 as the first argument and the slider value as a byte.
            Xcd2Controller.SetLaserPower(0, (byte)tbLaserPower.Value);

        }

        private void cbLaserEnabled_CheckedChanged(object sender, EventArgs e)
        {
            nudLaserFreq_ValueChanged(sender, null);
        }

        private void nudAEX_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Writes the box value to camera bypass register 0x07 as the second byte, after 0x30.
        /// nudCvbs writes the same way to register 0x27.
        /// </summary>
        private void nudAEX_ValueChanged(object sender, EventArgs e)
        {
            List<byte> data = new List<byte>();
            data.Add(0x30);
            data.Add((byte)nudAEX.Value);
            Xcd2Controller.CameraBypassWrite(0x07, data);
        }

        private void nudSVBT_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void nudCvbs_ValueChanged(object sender, EventArgs e)
        {
            List<byte> data = new List<byte>();
            data.Add(0x30);
            data.Add((byte)nudCvbs.Value);
            Xcd2Controller.CameraBypassWrite(0x27, data);
        }

        /// <summary>
        /// The first nine entries send their own index. Entries 9 and 10 send 0xF and 0x1F instead,
        /// which become 0x78 and 0xF8 after the shift to bit 3, so every value still fits in a
        /// byte.
        /// </summary>
        private void cbShutter_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte shutter;
            switch (cbShutter.SelectedIndex)
            {
                case 9:
                    shutter = 0xF;
                    break;
                case 10:
                    shutter = 0x1F;
                    break;
                default:
                    shutter = (byte)cbShutter.SelectedIndex;
                    break;
            }
            Xcd2Controller.SetShutter((byte)(shutter << 3));
        }

        /// <summary>
        /// Maps the jog pad's position onto the two velocity boxes, each scaled by a box maximum.
        /// nudMaxVel keeps both maxima equal, so the scale is the same for both. Setting the boxes
        /// raises their ValueChanged handlers, which send the velocities.
        /// </summary>
        private void btVel_OnPositionChanged(object sender, PointF e)
        {
            nudVelY.Value = (decimal)(e.X * (float)nudVelX.Maximum);
            nudVelX.Value = (decimal)(e.Y * (float)nudVelY.Maximum);

        }

        private void nudVelY_ValueChanged(object sender, EventArgs e)
        {
            // Axis 1 carries the Y box and axis 0 the X box. Once both boxes read zero, Kill is
            // sent after the zero velocity.
            Xcd2Controller.VelocityLoop((float)nudVelY.Value, 1);
            if (nudVelX.Value == 0 && nudVelY.Value == 0)
                Xcd2Controller.Kill();
        }

        private void nudVelX_ValueChanged(object sender, EventArgs e)
        {
            Xcd2Controller.VelocityLoop((float)nudVelX.Value, 0);
            if (nudVelX.Value == 0 && nudVelY.Value == 0)
                Xcd2Controller.Kill();
        }

        private void nudMaxVel_ValueChanged(object sender, EventArgs e)
        {
            // Keeps both velocity ranges symmetric about zero. NumericUpDown pulls a Value that
            // falls outside the new range back to the limit, which raises ValueChanged and sends
            // the clamped velocity.
            nudVelX.Maximum = nudMaxVel.Value;
            nudVelY.Maximum = nudMaxVel.Value;
            nudVelX.Minimum = -nudMaxVel.Value;
            nudVelY.Minimum = -nudMaxVel.Value;
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            UpdateComponentsData();
        }

        private void groupBox4_Leave(object sender, EventArgs e)
        {
            cbKeyListener.Checked = false;
        }

        private void bDynamicComm_Click(object sender, EventArgs e)
        {
            new FormDynamicControlsEditor().Show();
        }

        private void bLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "nmuf|*.nmuf";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                UpgradeFileName = openFileDialog.FileName;
                tboxFileName.Text = UpgradeFileName;
                // Places the caret five characters from the end, just before ".nmuf", so the end
                // of a long path stays in view.
                tboxFileName.SelectionStart = UpgradeFileName.Length -5 ;
            }
        }

        private void bStartUpgrade_Click(object sender, EventArgs e)
        {
            // The button's text doubles as the state: "Start Upgrade" starts a run, and any other
            // text cancels the run in progress.
            if (bStartUpgrade.Text == "Start Upgrade")
            {
                bool bRtcError = false;
                int i = 0;
                // Before starting, variables 900 and 901 are read for every axis. An axis whose
                // read returns null is skipped, and the first axis that shows activity stops the
                // scan.
                while ((i < Xcd2Controller.GetAxisNum()) && !bRtcError)
                {
                    float[] serv_status = Xcd2Controller.ReadVarsAxis(new ushort[] { 900, 901 },
                                                                       new int[] { i, i });
                    if (serv_status == null)
                    {
                        ++i;
                        continue;
                    }
                    uint[] serv_status_int;
                    serv_status_int = new uint[serv_status.Length];
                    // The values arrive as floats but hold bit patterns, so BlockCopy copies the
                    // raw 4-byte words into uints instead of converting the numbers.
                    Buffer.BlockCopy(serv_status, 0, serv_status_int, 0, serv_status.Length * 4);

                    // The upper 16 bits of the second word give a state. States 1, 4, 5 and 6
                    // block the upgrade, and so does any bit of mask 0x710 in the first word.
                    uint app_state = serv_status_int[1] >> 16;
                    if ((app_state == 1) || (app_state == 4) || (app_state == 5) || (app_state == 6))
                    {
                        bRtcError = true;
                    }
                    if ((serv_status_int[0] & 0x710) != 0)
                    {
                        bRtcError = true;
                    }

                    ++i;
                }
                if (bRtcError)
                {
                    MessageBox.Show(this, "Please make sure no XMS nor Servo is running prior to upgrade execution.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            if (bStartUpgrade.Text == "Start Upgrade")
            {
                if (MessageBox.Show(this, "Do not close Upgrader or power down the target during upgrade.\r\n" + 
                    "Interrupting the upgrade can leave the target in non-responding state. Then the target can be recovered only using JTAG connection.\r\n\r\n" +
                    "Start Upgrade?", "Start Upgrade",MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                // The button takes its cancel role before the worker starts. UpgradeFileName goes
                // in as the argument, and a null name makes the worker return ERROR at once.
                bStartUpgrade.Text = "Stop Upgrade";
                panelUpgradeStatus.Visible = true;
                lStatus.Visible = false;
                bgUpgradeThread.RunWorkerAsync(UpgradeFileName);
                return;

            }
            bStartUpgrade.Text = "Start Upgrade";
            panelUpgradeStatus.Visible = false;
            // Cancellation is only seen between packets, when the loop condition is tested; the
            // button comes back when the worker has finished.
            bStartUpgrade.Enabled = false;
            bgUpgradeThread.CancelAsync();
        }

        /// <summary>
        /// Runs off the window thread, so it reaches the window only through ReportProgress and
        /// owner.Invoke.
        /// </summary>
        private void bgUpgradeThread_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string filename = (string)e.Argument;
            // The main window owns this one and outlives it, so the port is reopened through it
            // even when this window is closed during the upgrade.
            Form owner = Owner;
            List<byte[]> packets = new List<byte[]>();

            if (filename == null)
            {
                e.Result = UpgradeState.UPGRADE_STATE_ERROR;
                return;
            }

            bgUpgradeThread.ReportProgress(0, UpgradeState.UPGRADE_STATE_WAIT_FOR_RESPONSE);
            byte[] data;
            using (BinaryReader reader = new BinaryReader(File.Open(filename, FileMode.Open, FileAccess.Read)))
            {
                data = reader.ReadBytes((int)reader.BaseStream.Length);
            }
            // Splits the file into records whose third byte is the record's full length, header
            // included. For example, a record at offset 0 whose byte 2 is 0x20 takes bytes 0 to
            // 31, and the next record starts at 32. A length that runs past the end makes GetRange
            // throw, which ends the worker with an error and shows Failed.
            int offset = 0;
            while (offset < data.Length)
            {
                int len = data[offset + 2];
                if (len == 0) // a record that holds no bytes never moves on: not an upgrade file
                    throw new InvalidDataException("Empty record at " + offset);
                packets.Add(data.ToList<byte>().GetRange(offset, len).ToArray());
                offset += len;
            }
            if (packets == null)
                return;
            // The 500 ms wait follows only a successful boot loader call. The port is closed and
            // reopened at 115200 either way.
            if (Xcd2Controller.CallBootLoader())
                Thread.Sleep(500);
            Xcd2Controller.ClosePort();
            Xcd2Controller.CommOpen(115200);

            bgUpgradeThread.ReportProgress(0, UpgradeState.UPGRADE_STATE_ERASE);
            int i = 0;
            int iCommErrors = 0;
            // Sends packet i until it is acknowledged. i advances only on an acknowledge, so any
            // other reply resends the same packet. iCommErrors counts failures since the last
            // acknowledge and is shared by the failure branches below.
            do
            {
                byte[] outData = Xcd2Controller.SendBootPacket(packets[i].ToArray());

                // With no reply, the loop waits 50 ms and retries. Past 10 failures, i is pushed
                // past the end, which ends the loop and leaves the result at ERROR because i no
                // longer equals the packet count. The continue jumps to the while test and skips
                // the progress report.
                if (outData == null)
                {
                    Thread.Sleep(50);
                    if (++iCommErrors > 10)
                        i = packets.Count + 1; //avoid going to the next packet
                    continue;
                }
                // A four-byte reply whose bytes 1 to 3 are 02 02 00 acknowledges the packet.
                if (outData.Length == 4 && outData[1] == 0x02 && outData[2] == 0x02 && outData[3] == 0x00)
                {
                    // After packet index 1 is acknowledged, the worker waits 8 seconds before
                    // sending the next packet.
                    if (i == 1)
                    {
                        Thread.Sleep(8000);
                    }
                    ++i;
                    iCommErrors = 0;
                }
                else if (outData.Length == 4 && outData[1] == 0x02 && outData[2] == 0x02 && outData[3] == 0x07)
                    { }
                else if (outData.Length >= 4 && outData[1] == 0x02)
                {
                    // A status of 07 neither advances i nor counts as an error, so the packet is
                    // resent. Any other reply with byte 1 equal to 02 is counted, and once the
                    // count passes 5 the run aborts and shows the status name from BootStatus.
                    ++iCommErrors;
                    if (iCommErrors > 5) //too much errors. abort
                    {
                        i = packets.Count + 1; //avoid going to the next packet
                        // Shown on the windows' thread, as every window is (see the rate below).
                        owner.Invoke(new Action(() => MessageBox.Show("Boot error - " + ((BootStatus)outData[3]).ToString(), "Error")));
                    }
                }
                else
                {
                    string dataOut = "";
                    if (outData == null || outData.Length < 3)
                        dataOut = "null pakcet";
                    else
                    {
                        for (int j = 0; j < outData.Length; j++)
                        {
                            dataOut += "0x" + outData[j].ToString("2X") + " ";
                        }
                    }
                    // Any other reply, including one shorter than four bytes, waits 50 ms and
                    // counts toward the same limit of 10 as a missing reply.
                    Thread.Sleep(50);
                    ++iCommErrors;
                    if (iCommErrors > 10)
                        i = packets.Count + 1; //avoid going to the next packet
                }

                // Reports progress each time i lands on a multiple of 25, including 0 while the
                // first packet is retried. With 400 packets, for example, i = 100 reports 25 %.
                if (i % 25 == 0)
                {
                    bgUpgradeThread.ReportProgress(i * 100 / packets.Count, UpgradeState.UPGRADE_STATE_PROGRAM);
                }

            } while (i < packets.Count && !bgUpgradeThread.CancellationPending);

            // The result stays ERROR unless every packet was written, the run was not cancelled
            // and CallApplication returns true.
            e.Result = UpgradeState.UPGRADE_STATE_ERROR;
            // Setting e.Cancel makes RunWorkerCompleted see Cancelled, which reports Canceled! and
            // ignores the result.
            e.Cancel = bgUpgradeThread.CancellationPending;
            if (!e.Cancel && i == packets.Count)
            {
                bgUpgradeThread.ReportProgress(100, UpgradeState.UPGRADE_STATE_PROGRAM);
                Thread.Sleep(500);
                // 500 ms after the final 100 % report, the target is told to start its
                // application.
                if (Xcd2Controller.CallApplication())
                {
                    e.Result = UpgradeState.UPGRADE_STATE_SUCCEEDED;
                }
            }

            // The port is closed and reopened after every run that gets this far, successful or
            // not. An exception thrown earlier skips this step.
            Xcd2Controller.ClosePort();
            // The throwaway main window that gives the rate is made on the windows' thread, as
            // every control is: libgdiplus breaks when two threads make controls at once.
            int rate = (int)owner.Invoke(new Func<int>(() =>
            {
                using (Form1 tempForm = new Form1())
                    return int.Parse(tempForm.cbRate.Text);
            }));
            Xcd2Controller.CommOpen(rate);
        }

        /// <summary>
        /// Only the first three states drive the progress display. ERROR and SUCCEEDED travel only as
        /// the worker result.
        /// </summary>
        private enum UpgradeState
        {
            UPGRADE_STATE_WAIT_FOR_RESPONSE,
            UPGRADE_STATE_ERASE,
            UPGRADE_STATE_PROGRAM,
            UPGRADE_STATE_ERROR,
            UPGRADE_STATE_SUCCEEDED,
        }

        private void bgUpgradeThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the window thread. The worker's percentage is raised by one because the bar
            // runs from 1 to 101: 0 shows "Programming 01 %", and 100 fills the bar at 101.
            int progress = e.ProgressPercentage + 1;
            UpgradeState state = (UpgradeState)e.UserState;
            switch (state)
            {
                case UpgradeState.UPGRADE_STATE_WAIT_FOR_RESPONSE:
                    UpgradeBar.Style = ProgressBarStyle.Marquee;
                    UpgradeBar.MarqueeAnimationSpeed = 10;
                    UpgradeStatus.Text = "Waiting for responce ... ";
                    break;
                case UpgradeState.UPGRADE_STATE_ERASE:
                    UpgradeBar.Style = ProgressBarStyle.Marquee;
                    UpgradeBar.MarqueeAnimationSpeed = 10;
                    UpgradeStatus.Text = "Erasing ... ";
                    break;
                case UpgradeState.UPGRADE_STATE_PROGRAM:
                    // The first PROGRAM report switches the bar from the marquee used while
                    // waiting and erasing to blocks. Later reports find Blocks and only move the
                    // value.
                    if (UpgradeBar.Style == ProgressBarStyle.Marquee)
                    {
                        UpgradeBar.Value = 1;
                        UpgradeBar.Visible = true;
                        UpgradeBar.Minimum = 1;
                        UpgradeBar.Maximum = 101;
                        UpgradeBar.Step = 1;
                        UpgradeBar.Style = ProgressBarStyle.Blocks;
                    }
                    UpgradeStatus.Text = "Programming " + progress.ToString("d2") + " %";
                    UpgradeBar.Value = progress;
                    break;
            }
        }

        private void bgUpgradeThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Restores the button text and re-enables the button, which the cancel path had
            // disabled. The status label then appears where the hidden progress panel was.
            bStartUpgrade.Text = "Start Upgrade";
            bStartUpgrade.Enabled = true;
            panelUpgradeStatus.Visible = false;
            lStatus.Visible = true;
            lStatus.Left = panelUpgradeStatus.Left;
            lStatus.Top = panelUpgradeStatus.Top;

            // The result is there only when the worker neither threw nor was cancelled.
            UpgradeState res = e.Error != null || e.Cancelled ? UpgradeState.UPGRADE_STATE_ERROR : (UpgradeState)e.Result;
            if (e.Cancelled)
            {
                lStatus.Text = "Canceled!";
                lStatus.BackColor = System.Drawing.Color.Red;

                return;
            }
            if (res == UpgradeState.UPGRADE_STATE_SUCCEEDED)
            {
                lStatus.Text = "Success!";
                lStatus.BackColor = System.Drawing.Color.Green;
            }
            else
            {
                lStatus.Text = "Failed!";
                lStatus.BackColor = System.Drawing.Color.Red;

            }
        }

        /// <summary>
        /// Runs when a biquad grid cell changes. A row whose tag is 2 resets the filter type and
        /// reloads the six variables for the chosen axis from the controller. Any other row writes
        /// the grid's five coefficients to EncoderBiQuadVars 1 to 5, plus the enable flag to
        /// variable 0x1001, all on the selected axis.
        /// </summary>
        private void encoderFilter_bqCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            List<ushort> vars = new List<ushort>();
            List<int> axes = new List<int>();
            if (encoderFilter.TagByRow(e.RowIndex) == 2)
            {
                encoderFilter.SetBqType();
                for (int i = 0; i < 6; i++)
                {
                    vars.Add(EncoderBiQuadVars[i]);
                    axes.Add(cbEncoderFilterAxis.SelectedIndex);
                }
                float[] serv_struct = Form1.Xcd2Controller.ReadVarsAxis(vars.ToArray(), axes.ToArray());
                // On a null read the grid is left as it is. The enable flag is true only when the
                // first value reads exactly 1.
                if (serv_struct != null)
                    encoderFilter.SetBqFactors(serv_struct, 1, TuneValues[6], serv_struct[0] == 1);
            }
            else
            {
                float[] coefs = new float[5];
                encoderFilter.GetBqFactors(ref coefs, 0, TuneValues[6]);
                List<float> values = new List<float>();
                for (int i = 0; i < 5; i++)
                {
                    vars.Add(EncoderBiQuadVars[1 + i]);
                    values.Add(coefs[i]);
                    axes.Add(cbEncoderFilterAxis.SelectedIndex);
                }

                // The enable flag is sent as 1 or 0 and becomes a float in the values list.
                uint enable = (encoderFilter.GetEnable() == true)?1u:0u;
		        vars.Add(0x1001);
		        values.Add(enable);
		        axes.Add(cbEncoderFilterAxis.SelectedIndex);

                Form1.Xcd2Controller.WriteVarsAxis(vars.ToArray(), values.ToArray(), axes.ToArray());
            }
        }
        private void FormXcd2Control_Load(object sender, EventArgs e)
        {
            UpdateComponentsData();
            // Both hex views start as zero-filled buffers of the size set in nudBrgBuffSize.
            hbBrgRx.ByteProvider = new Be.Windows.Forms.DynamicByteProvider(new byte[(byte)nudBrgBuffSize.Value]);
            hbBrgTx.ByteProvider = new Be.Windows.Forms.DynamicByteProvider(new byte[(byte)nudBrgBuffSize.Value]);

            // A fixed item size of 0 by 1 pixel hides the tab headers, so the page changes only
            // when cbBrgChannel sets tcBrgConfig.SelectedIndex.
            tcBrgConfig.ItemSize = new System.Drawing.Size(0, 1);
            tcBrgConfig.SizeMode = TabSizeMode.Fixed;
            cbBrgChannel.SelectedIndex = 0; //generate redraw event, cleans up tab view
        }

        private void encoderFilter_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // This is one-shot: the handler detaches itself. The axis handler is attached only
            // here, so the grid is filled from the controller once it has been painted.
            // The rows are rebuilt after this paint, not during it: Mono's grid fails when the row
            // it is painting goes away.
            encoderFilter.RowPrePaint -= encoderFilter_RowPrePaint;
            BeginInvoke((MethodInvoker)delegate
            {
                encoderFilter.SetBqType("Low-Pass");
                cbEncoderFilterAxis.SelectedIndexChanged += cbEncoderFilterAxis_SelectedIndexChanged;
                cbEncoderFilterAxis_SelectedIndexChanged(null, null);
            });
        }

        /// <summary>
        /// Reads the six biquad variables for the newly chosen axis and loads them into the grid.
        /// On a null read the grid keeps what it shows.
        /// </summary>
        private void cbEncoderFilterAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<ushort> vars = new List<ushort>();
            List<int> axes = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                vars.Add(EncoderBiQuadVars[i]);
                axes.Add(cbEncoderFilterAxis.SelectedIndex);
            }
            float[] serv_struct = Form1.Xcd2Controller.ReadVarsAxis(vars.ToArray(), axes.ToArray());
            if (serv_struct != null)
            {
                encoderFilter.SetBqType();
                encoderFilter.SetBqFactors(serv_struct, 1, TuneValues[6], serv_struct[0] == 1);
            }
        }

        private void cbBrgChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the page for the chosen channel and loads it from that channel's configuration
            // variable. DisableWrite stays raised while the page is filled, so the change handlers
            // fired by the fill return early instead of writing half-loaded values back.
            Xcd2Controller.DisableWrite = true;
            tcBrgConfig.SelectedIndex = cbBrgChannel.SelectedIndex;
            switch (cbBrgChannel.SelectedIndex)
            {
                case 0:
                    uint uartconf = (uint)Xcd2Controller.ReadVar(0x1500);
                    // UART bits are 0 master, 1 to 4 clock index, 5 Dw9, 6 Sbs and 7 to 8 parity
                    // index. For example, 0x1A3 gives master on, clock 1, Dw9 on, Sbs off and
                    // parity 3.
                    cbBrgUartMst.Checked = ((uartconf & 0x1) != 0);
                    cbBrgUartClk.SelectedIndex = (int)((uartconf & 0x1E) >> 1);
                    cbBrgUartDw9.Checked = ((uartconf & 0x20) != 0);
                    cbBrgUartSbs.Checked = ((uartconf & 0x40) != 0);
                    cbBrgUartParity.SelectedIndex = (int)((uartconf & 0x180) >> 7);
                    cbBrgUartMst.Enabled = cbBrgUartClk.Enabled = cbBrgUartDw9.Enabled = cbBrgUartSbs.Enabled = cbBrgUartParity.Enabled = true;
                    break;
                case 1:
                    uint i2cconf = (uint)Xcd2Controller.ReadVar(0x1400);
                    // I2C bits are 0 master, 1 AAM and 2 to 4 clock index. The address read from
                    // 0x1406 is capped at 0xFE before it is shown.
                    cbBrgI2cClk.SelectedIndex = (int)((i2cconf & 0x1C) >> 2);
                    cbBrgI2cMst.Checked = ((i2cconf & 0x1) != 0);
                    cbBrgI2cAAM.Checked = ((i2cconf & 0x2) != 0);
                    uint i2caddr = (uint)Xcd2Controller.ReadVar(0x1406);
                    if (i2caddr > 0xFE)
                        i2caddr = 0xFE;
                    nmBrgI2cAddr.Value = i2caddr;
                    break;
                case 2:
                    uint spiconf = (uint)Xcd2Controller.ReadVar(0x1300);
                    // SPI bits are 0 master, 1 polarity, 2 phase and 3 to 5 clock index.
                    cbBrgSpiClk.SelectedIndex = (int)((spiconf & 0x38) >> 3);
                    cbBrgSpiMst.Checked = ((spiconf & 0x1) != 0);
                    cbBrgSpiPol.Checked = ((spiconf & 0x2) != 0);
                    cbBrgSpiPha.Checked = ((spiconf & 0x4) != 0);
                    break;
                default:
                    break;
            }
            Xcd2Controller.DisableWrite = false;
        }

        /// <summary>
        /// Builds the SPI word in the bit layout the channel handler decodes. It writes bit 15
        /// alone first, then the new word, then re-reads so the page shows what the controller
        /// holds. The whole handler is skipped while DisableWrite is up.
        /// </summary>
        private void cbSPIConf(object sender, EventArgs e)
        {
            if (Xcd2Controller.DisableWrite)
                return;
            uint resetConf = (1 << 15);
            uint enConf = (Convert.ToUInt32(cbBrgSpiMst.Checked) << 0) | (Convert.ToUInt32(cbBrgSpiPol.Checked) << 1) | 
                          (Convert.ToUInt32(cbBrgSpiPha.Checked) << 2) | (Convert.ToUInt32(cbBrgSpiClk.SelectedIndex) << 3);
            Xcd2Controller.WriteVar(0x1300, resetConf);
            Xcd2Controller.WriteVar(0x1300, enConf);
            cbBrgChannel_SelectedIndexChanged(sender, null);
        }

        private void cbBrgSpiClk_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbSPIConf(sender, null);
        }

        /// <summary>
        /// Sends the Tx hex buffer to the selected channel at offset 0, cut to the buffer size when
        /// the editor holds more bytes.
        /// </summary>
        private void bBrgTxSend_Click(object sender, EventArgs e)
        {
            List<byte> data = ((Be.Windows.Forms.DynamicByteProvider)(hbBrgTx.ByteProvider)).Bytes;
            if (data.Count > (int)nudBrgBuffSize.Value)
                data = data.GetRange(0, (int)nudBrgBuffSize.Value);
            Xcd2Controller.BridgeBufferWrite((byte)cbBrgChannel.SelectedIndex, 0, data);
        }

        private void bBrgRxRead_Click(object sender, EventArgs e)
        {
            List<byte> data;
            // The Rx view is replaced only when the read succeeds.
            if (Xcd2Controller.BridgeBufferRead((byte)cbBrgChannel.SelectedIndex, 0, (byte)nudBrgBuffSize.Value, out data))
                hbBrgRx.ByteProvider = new Be.Windows.Forms.DynamicByteProvider(data.ToArray());
        }

        /// <summary>
        /// Maps a channel to three variables: the base for control, base+2 for receive length and
        /// base+4 for transmit length. The bases are 0x1500, 0x1400 and 0x1300 for channels 0, 1
        /// and 2, the same variables the configuration handlers write. Any other channel returns
        /// false, and the callers then do nothing.
        /// </summary>
        private bool GetBrgTransmitVars(int Channel, out ushort RxLen, out ushort TxLen, out ushort Cntr)
        {
            RxLen = 0;
            TxLen = 0;
            Cntr = 0;
            switch (Channel)
            {
                case 0:
                    RxLen = 0x1502;
                    TxLen = 0x1504;
                    Cntr = 0x1500;
                    break;
                case 1:
                    RxLen = 0x1402;
                    TxLen = 0x1404;
                    Cntr = 0x1400;
                    break;
                case 2:
                    RxLen = 0x1302;
                    TxLen = 0x1304;
                    Cntr = 0x1300;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Write, read and transfer differ only in the lengths: write sends 0 receive bytes, read
        /// sends 0 transmit bytes, and transfer sends both. In every case 0x4000 goes to the
        /// control variable last, after both lengths.
        /// </summary>
        private void bBrgWrite_Click(object sender, EventArgs e)
        {
            ushort RxLen, TxLen, Cntr;
            if (!GetBrgTransmitVars(cbBrgChannel.SelectedIndex, out RxLen, out TxLen, out Cntr))
                return;
            Xcd2Controller.WriteVar(RxLen, 0);
            Xcd2Controller.WriteVar(TxLen, (float)nudBrgWrite.Value);
            Xcd2Controller.WriteVar(Cntr, 0x4000);
        }

        private void bBrgRead_Click(object sender, EventArgs e)
        {
            ushort RxLen, TxLen, Cntr;
            if (!GetBrgTransmitVars(cbBrgChannel.SelectedIndex, out RxLen, out TxLen, out Cntr))
                return;
            Xcd2Controller.WriteVar(RxLen, (float)nudBrgRead.Value);
            Xcd2Controller.WriteVar(TxLen, 0);
            Xcd2Controller.WriteVar(Cntr, 0x4000);
        }

        private void bBrgTran_Click(object sender, EventArgs e)
        {
            ushort RxLen, TxLen, Cntr;
            if (!GetBrgTransmitVars(cbBrgChannel.SelectedIndex, out RxLen, out TxLen, out Cntr))
                return;
            Xcd2Controller.WriteVar(RxLen, (float)nudBrgRead.Value);
            Xcd2Controller.WriteVar(TxLen, (float)nudBrgWrite.Value);
            Xcd2Controller.WriteVar(Cntr, 0x4000);
        }

        /// <summary>
        /// Puts the channel index in use and the types of channels 0 to 4 into the window title,
        /// reusing idx for each reply. The title keeps a trailing comma.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            byte idx;
            Xcd2Controller.BridgeGetChannelIndex(out idx);
            this.Text = "Channel used: " + idx.ToString() + "; Channel types: ";
            for (int i = 0; i < 5; i++)
            {
                Xcd2Controller.BridgeGetChannelType((byte)i, out idx);
                this.Text += i.ToString() + "=" + idx.ToString() + ", ";
            }
        }

        /// <summary>
        /// Follows the same skip-while-loading and reset-then-write sequence as the SPI handler,
        /// with master at bit 0, AAM at bit 1 and the clock index from bit 2.
        /// </summary>
        private void cbBrgI2cMst_CheckedChanged(object sender, EventArgs e)
        {
            if (Xcd2Controller.DisableWrite)
                return;
            uint resetConf = (1 << 15);
            uint enConf = (Convert.ToUInt32(cbBrgI2cMst.Checked) << 0) | 
                          (Convert.ToUInt32(cbBrgI2cAAM.Checked) << 1) |
                          (Convert.ToUInt32(cbBrgI2cClk.SelectedIndex) << 2);
            Xcd2Controller.WriteVar(0x1400, resetConf);
            Xcd2Controller.WriteVar(0x1400, enConf);
            cbBrgChannel_SelectedIndexChanged(sender, null);
        }

        /// <summary>
        /// Variable 0x3E2 reads 0 when disabled and 1 when enabled. Any other value shows Unknown
        /// and disables the button, so nothing is written from an unknown state.
        /// </summary>
        private void ReadPowerSaveMode()
        {
            float RetVal = Xcd2Controller.ReadVar(0x3E2);
            if (RetVal == 0)
            {
                labelPowerSaveMode.Text = "Disable";
                buttonPowerSaveEnableDisable.Text = "Enable";
                buttonPowerSaveEnableDisable.Enabled = true;
            }
            else if (RetVal == 1)
            {
                labelPowerSaveMode.Text = "Enable";
                buttonPowerSaveEnableDisable.Text = "Disable";
                buttonPowerSaveEnableDisable.Enabled = true;
            }
            else
            {
                labelPowerSaveMode.Text = "Unknown";
                buttonPowerSaveEnableDisable.Text = "Enable";
                buttonPowerSaveEnableDisable.Enabled = false;
            }
        }

        /// <summary>
        /// The button's text picks the value to write. The mode is then read back, so the label and
        /// button follow the controller rather than the click.
        /// </summary>
        private void buttonPowerSaveEnableDisable_Click(object sender, EventArgs e)
        {
            if (buttonPowerSaveEnableDisable.Text == "Enable")
            {
                Xcd2Controller.WriteVar(0x3E2, 1.0F);
            }
            else if (buttonPowerSaveEnableDisable.Text == "Disable")
            {
                Xcd2Controller.WriteVar(0x3E2, 0.0F);
            }
            ReadPowerSaveMode();
        }

        private void cbBrgI2cClk_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbBrgI2cMst_CheckedChanged(sender, null);
        }

        /// <summary>
        /// Follows the same reset-then-write sequence for the UART, packing master at bit 0, clock
        /// at bits 1 to 4, Dw9 at 5, Sbs at 6 and parity at bits 7 to 8, the layout the channel
        /// handler decodes.
        /// </summary>
        private void cbBrgUartMst_CheckedChanged(object sender, EventArgs e)
        {
            if (Xcd2Controller.DisableWrite)
                return;
            uint resetConf = (1 << 15);
            uint enConf = (Convert.ToUInt32(cbBrgUartMst.Checked) << 0) | 
                          (Convert.ToUInt32(cbBrgUartClk.SelectedIndex) << 1) |
                          (Convert.ToUInt32(cbBrgUartDw9.Checked) << 5) |
                          (Convert.ToUInt32(cbBrgUartSbs.Checked) << 6) |
                          (Convert.ToUInt32(cbBrgUartParity.SelectedIndex) << 7);
            Xcd2Controller.WriteVar(0x1500, resetConf);
            Xcd2Controller.WriteVar(0x1500, enConf);
            cbBrgChannel_SelectedIndexChanged(sender, null);
        }

        private void cbBrgUartParity_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbBrgUartMst_CheckedChanged(sender, null);
        }
    }
}
