/*
 * Shows a small fixed dialog with two public check boxes, both checked at start, which the caller
 * reads after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XCD2_NanoCommander.Forms
{
    /// <summary>
    /// Asks which flash sections go to the file: the user variables and the XMS program.
    /// Confirming answers Yes.
    /// </summary>
    public class FormFlashToFile : Form
    {
        public CheckBox cbUserVar = new CheckBox { Text = "User variables", Checked = true, Location = new Point(12, 12), AutoSize = true };
        public CheckBox cbXms = new CheckBox { Text = "XMS program", Checked = true, Location = new Point(12, 40), AutoSize = true };

        public FormFlashToFile()
        {
            Text = "Flash to file";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(260, 110);
            // OK returns DialogResult.Yes rather than OK, so a caller must compare ShowDialog's
            // result with Yes. Enter triggers this button through AcceptButton.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.Yes, Location = new Point(80, 75) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(170, 75) };
            Controls.AddRange(new Control[] { cbUserVar, cbXms, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
