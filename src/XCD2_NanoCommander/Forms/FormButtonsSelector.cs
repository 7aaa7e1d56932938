/*
 * Lays out a fixed dialog with two side-by-side checked lists, their headings, and Save and Cancel
 * buttons. The lists and bSave are public fields created with the instance. A caller can therefore
 * fill the lists before showing the dialog and read the checked items afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XCD2_NanoCommander.Forms
{
    /// <summary>
    /// Picks the buttons a save keeps: this session's buttons in checkedListBox1, the file's in
    /// checkedListBox2. bSave answers OK; Cancel closes without writing.
    /// </summary>
    public class FormButtonsSelector : Form
    {
        /// <summary>
        /// With CheckOnClick, one click toggles an item's check instead of first only selecting the
        /// item.
        /// </summary>
        public CheckedListBox checkedListBox1 = new CheckedListBox { Location = new Point(12, 30), Size = new Size(200, 200), CheckOnClick = true };
        public CheckedListBox checkedListBox2 = new CheckedListBox { Location = new Point(222, 30), Size = new Size(200, 200), CheckOnClick = true };
        public Button bSave = new Button { Text = "Save", DialogResult = DialogResult.OK, Location = new Point(256, 240) };

        public FormButtonsSelector()
        {
            Text = "Buttons to save";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(434, 275);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(347, 240) };
            Controls.AddRange(new Control[] {
                new Label { Text = "This session", Location = new Point(12, 10), AutoSize = true },
                new Label { Text = "In the file", Location = new Point(222, 10), AutoSize = true },
                checkedListBox1, checkedListBox2, bSave, cancel });
            // Enter presses Save and Escape presses Cancel, so ShowDialog returns OK or Cancel.
            AcceptButton = bSave;
            CancelButton = cancel;
        }
    }
}
