using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Threading;
using Communication;
using MathematicsMath = System.Math;

namespace XCD2_NanoCommander
{
    public partial class FormXcd2Control : Form
    {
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

            Xcd2Controller.WriteVar(5126, (float)val); // setting bridge address
        }

        private void button7_Click(object sender, EventArgs e)
        {
            // Send position command via bridge
            float pos = float.Parse(textBox3.Text);

            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(pos));

            byte[] recv = Xcd2Controller.SendPacket(ServoGrpCommand.PositionLoop, data.ToArray());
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
                dt = new DispatcherTimer();
                dt.Interval = TimeSpan.FromMilliseconds(5);
                dt.Tick += (s, e) =>
                {
                    // These are parsed on every tick, so edits to amplitude and period apply while
                    // streaming.
                    double amp = double.Parse(textBox2.Text);
                    double freq = double.Parse(textBox4.Text);
                    double t = sw.ElapsedMilliseconds * 0.001;

                    // The field read as freq acts as the period in seconds; amp 10, period 2, t
                    // 0.5 gives 10.
                    double pos = amp * MathematicsMath.Sin(2 * MathematicsMath.PI / freq * t);

                    var data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes(pos));

                    byte[] recv = Xcd2Controller.SendPacket(ServoGrpCommand.PositionLoop, data.ToArray());
                };

                dt.Start();
                // The first tick runs on this same dispatcher thread only after this handler
                // returns, so sw is set before any tick reads it.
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
