using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using static XCD_Commander.Communication;

namespace XCD2_NanoCommander
{
    public partial class FormXcd2Control : Form
    {
        /// <summary>
        /// Twenty ids in fixed order: nine gyro, nine accelerometer, one magnetometer, then the
        /// gyro type id last.
        /// </summary>
        private static UInt16[] GyroVars = {4379, 4380, 4381, 4382, 4383, 4384, 4385, 4386, 4387 //mems gyro
                                                , 4370, 4369, 4368, 4373, 4372, 4371, 4376, 4375, 4374 //mems accel
                                                , 4367 // mag
                                                , 4398 //type
                                            }; 

        public enum CamType : byte
        {
            None = 0x00,
            QuarkCam = 0x01,
            ActiveCam = 0x02,
        };

        /// <summary>
        /// Byte-backed, so each sensor kind maps to one byte value; None is zero.
        /// </summary>
        public enum GyroType : byte
        {
            None = 0x00,
            Mpu6000 = 0x01,
            Adxrs453 = 0x02,
            Adxrs622 = 0x03,
            Max21000 = 0x04,
        };



        private static float[] GyroConfigValues = new float[19];

        /// <summary>
        /// Six consecutive ids from 0x1001, then 0x0018 last.
        /// </summary>
        private static UInt16[] EncoderBiQuadVars = { 0x1001, 0x1002, 0x1003, 0x1004, 0x1005, 0x1006, 0x0018 };

        private void nmBrgI2cAddr_ValueChanged(object sender, EventArgs e)
        {
            uint val = (uint)nmBrgI2cAddr.Value;
            // Clearing bit 0 rounds an odd address down to the even one below it, e.g. 0x51
            // becomes 0x50.
            val &= ~1U; // make it even

            // Writing the value back raises ValueChanged again; that second pass already sees an
            // even value, so it does not write back again.
            if (val != (uint)nmBrgI2cAddr.Value)
                nmBrgI2cAddr.Value = val;

            Xcd2Controller.WriteVar(5126, val); // setting bridge address
        }

        private void button7_Click(object sender, EventArgs e)
        {
            // Send position command via bridge
            float pos = float.Parse(textBox3.Text);

            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(pos));

            Xcd2Controller.SendPacket(ServoGrpCommand.PositionLoop, data.ToArray());
        }

        private void button8_Click(object sender, EventArgs ev)
        {
            // The button caption doubles as the running flag for the sine stream.
            if (button8.Text.StartsWith("Stop"))
            {
                dt.Stop();
                sw.Stop();
                button8.Text = "Start Sine Pos";
            }
            else
            {
                // Send sine position commands via bridge
                dt = new Timer(components);
                dt.Interval = 5;
                dt.Tick += (s, e) =>
                {
                    // These are parsed on every tick, so edits to amplitude and frequency apply
                    // while streaming; a tick skips while either field is not a number.
                    double amp, freq;
                    if (!double.TryParse(textBox2.Text, out amp) || !double.TryParse(textBox4.Text, out freq))
                        return;
                    double t = sw.ElapsedMilliseconds * 0.001;

                    // freq is in Hz; amp 10, freq 0.5, t 0.5 gives 10.
                    double pos = amp * Math.Sin(2 * Math.PI * freq * t);

                    var data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes((float)pos));

                    Xcd2Controller.SendPacket(ServoGrpCommand.PositionLoop, data.ToArray());
                };

                dt.Start();
                // The first tick runs on this same UI thread only after this handler returns, so sw
                // is set before any tick reads it.
                sw = Stopwatch.StartNew();

                button8.Text = "Stop";
            }
        }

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
    }
}
