/*
 * Builds a fixed dialog with three group boxes, one each for the parameters, the program and the
 * encoder table, and three radio buttons in each group. The caller passes flashOptions bits, and
 * each set bit disables one choice. The constructor also checks a usable default in every group.
 * After the dialog closes, GetSelections ORs the bits of the checked buttons into one saveOptions
 * mask.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XCD2_NanoCommander.Forms
{
    /// <summary>
    /// Asks what the flash gets for the parameters, the program and the encoder table: keep what
    /// flash holds, save from RAM, or restore. Choices with nothing behind them are disabled.
    /// </summary>
    public class DownloadFlashBox : Form
    {
        /// <summary>
        /// Each member is a single bit, so one pick per group can be ORed into one value without
        /// losing another group's pick.
        /// </summary>
        [Flags]
        public enum saveOptions
        {
            ParametersFlash = 0x01,
            ParametersRam = 0x02,
            ParametersRestore = 0x04,
            ProgramFlash = 0x08,
            ProgramRam = 0x10,
            ProgramRestore = 0x20,
            Encoder = 0x40,
            EncoderRestore = 0x80
        }

        /// <summary>
        /// Each bit records something the device lacks, and the constructor disables the matching
        /// choice for it.
        /// </summary>
        [Flags]
        public enum flashOptions
        {
            EncoderEmpty = 0x01,
            NoParametersInFlash = 0x02,
            NoProgramInRam = 0x04,
            NoProgramInFlash = 0x08
        }

        private RadioButton[] choices;
        private saveOptions[] values;

        public DownloadFlashBox(string text, flashOptions options)
        {
            Text = "Save to flash";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(420, 250);
            Controls.Add(new Label { Text = text, Location = new Point(10, 10), Size = new Size(400, 45) });
            // values[k] is the result bit of choices[k]. The 0 at index 6 means that keeping the
            // encoder table in flash adds nothing to the mask.
            values = new saveOptions[] { saveOptions.ParametersFlash, saveOptions.ParametersRam, saveOptions.ParametersRestore,
                saveOptions.ProgramFlash, saveOptions.ProgramRam, saveOptions.ProgramRestore, 0, saveOptions.Encoder, saveOptions.EncoderRestore };
            string[] names = { "Keep flash", "Save from RAM", "Restore", "Keep flash", "Save from RAM", "Restore", "Keep flash", "Save table", "Restore" };
            string[] groups = { "Parameters", "Program", "Encoder table" };
            choices = new RadioButton[values.Length];
            for (int g = 0; g < 3; g++)
            {
                var box = new GroupBox { Text = groups[g], Location = new Point(10 + 135 * g, 60), Size = new Size(130, 110) };
                for (int i = 0; i < 3; i++)
                {
                    // Button 3g+i is row i of group g, in step with values and names. Buttons in
                    // one GroupBox are mutually exclusive, so each group keeps a single check.
                    choices[3 * g + i] = new RadioButton { Text = names[3 * g + i], Location = new Point(8, 20 + 28 * i), AutoSize = true };
                    box.Controls.Add(choices[3 * g + i]);
                }
                Controls.Add(box);
            }
            choices[0].Enabled = (options & flashOptions.NoParametersInFlash) == 0;
            choices[3].Enabled = (options & flashOptions.NoProgramInFlash) == 0;
            choices[4].Enabled = (options & flashOptions.NoProgramInRam) == 0;
            choices[7].Enabled = (options & flashOptions.EncoderEmpty) == 0;
            choices[1].Checked = true;
            // The program default falls back from Save from RAM (4) to Keep flash (3) to Restore
            // (5), and 5 is never disabled. For example, with only NoProgramInRam set, button 3 is
            // checked.
            choices[choices[4].Enabled ? 4 : choices[3].Enabled ? 3 : 5].Checked = true;
            choices[6].Checked = true;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(240, 210) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(330, 210) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public saveOptions GetSelections()
        {
            // Example: parameters from RAM, program kept in flash and encoder kept gives 0x02 |
            // 0x08 | 0 = 0x0A. A checked button that is disabled adds nothing.
            saveOptions selected = 0;
            for (int i = 0; i < choices.Length; i++)
                if (choices[i].Checked && choices[i].Enabled)
                    selected |= values[i];
            return selected;
        }
    }
}
