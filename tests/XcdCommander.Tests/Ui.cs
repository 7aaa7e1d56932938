using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using XCD_NanoCommander;
using Xunit;

namespace XcdCommander.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: the main window connects to the stand-in
    /// through its port box and Connect button, and the other windows open from its buttons.
    /// </summary>
    static class Ui
    {
        public static Form1 Connect(DeviceStandin.Server server)
        {
            var main = new Form1();
            main.Show();
            Find<ComboBox>(main, "cbPort").Text = server.Pty.Link;
            // The program probes with a 10 ms timeout; a busy test machine may miss it once.
            for (int i = 0; i < 3 && Find<Button>(main, "bConnect").Enabled; i++)
                Answer(() => Click(main, "bConnect"));
            Assert.False(Find<Button>(main, "bConnect").Enabled);
            return main;
        }

        /// <summary>
        /// Disconnects as the user would, then closes every window and the stand-in.
        /// </summary>
        public static void Close(Form1 main, DeviceStandin.Server server)
        {
            if (Find<Button>(main, "bDisconnect").Enabled)
                Click(main, "bDisconnect");
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
            server.Pty.Close();
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
        }

        /// <summary>
        /// Clicks a main-window button and returns the window it opened.
        /// </summary>
        public static T Open<T>(Form main, string button) where T : Form
        {
            Click(main, button);
            Pump(50);
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        public static bool Pump(int millis, Func<bool> until = null)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < millis)
            {
                Application.DoEvents();
                if (until != null && until())
                    return true;
                Thread.Sleep(5);
            }
            return until == null || until();
        }

        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Types text into a box the way a user does: enter it, type, press the key.
        /// </summary>
        public static void Type(TextBox box, string text, char key = '\r')
        {
            Raise(box, "OnEnter", EventArgs.Empty);
            box.Text = text;
            Raise(box, "OnKeyPress", new KeyPressEventArgs(key));
        }

        /// <summary>
        /// Clicks a grid cell as the mouse does: the cell becomes current and a check box toggles.
        /// </summary>
        public static void ClickCell(DataGridView grid, int column, int row)
        {
            var rect = grid.GetCellDisplayRectangle(column, row, false);
            var args = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            foreach (string method in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Raise(grid, method, args);
            Pump(20);
        }

        /// <summary>
        /// Edits a value cell as a user does: click into it, type or choose the text, then click
        /// the name cell of another row, which ends the edit.
        /// </summary>
        public static void EditCell(DataGridView grid, int row, string text, int column = 1)
        {
            ClickCell(grid, column, row);
            grid.BeginEdit(true);
            var combo = grid.EditingControl as ComboBox;
            if (combo != null)
                combo.SelectedItem = text;
            else
                grid.EditingControl.Text = text;
            ClickCell(grid, 0, row == 0 ? 1 : 0);
            Pump(50);
        }

        /// <summary>
        /// Runs the action and answers the dialogs it shows as a user would: a file dialog gets
        /// the next of the files, any other dialog is confirmed with its OK or Yes button. Returns
        /// the texts the dialogs showed.
        /// </summary>
        public static List<string> Answer(Action action, params string[] files)
        {
            return Answer(action, null, files);
        }

        /// <summary>
        /// The same, letting the user act on each other dialog before confirming it.
        /// </summary>
        public static List<string> Answer(Action action, Action<Form> before, params string[] files)
        {
            var texts = new List<string>();
            var known = Application.OpenForms.Cast<Form>().ToList();
            var names = new Dictionary<Form, string>();
            var pending = new Queue<string>(files);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !known.Contains(f)).ToList())
                {
                    // A window made on another thread than the windows' one breaks libgdiplus.
                    Assert.False(dialog.InvokeRequired);
                    var buttons = All(dialog).OfType<Button>().ToList();
                    if (dialog.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")
                    {
                        if (!names.ContainsKey(dialog))
                            names[dialog] = pending.Count > 0 ? pending.Dequeue() : null;
                        if (names[dialog] == null)
                        {
                            dialog.Close();
                            continue;
                        }
                        All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = names[dialog];
                        Later(dialog, buttons.First(b => b.Text == "Save" || b.Text == "Open").PerformClick);
                        continue;
                    }
                    var field = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (field != null && !texts.Contains((string)field.GetValue(dialog)))
                        texts.Add((string)field.GetValue(dialog));
                    if (before != null && field == null)
                        before(dialog);
                    var confirm = dialog.AcceptButton as Button ?? buttons.FirstOrDefault(b => new[] { "OK", "Yes" }.Contains(b.Text.Replace("&", "")));
                    Later(dialog, confirm != null ? (Action)confirm.PerformClick : dialog.Close);
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return texts;
        }

        /// <summary>
        /// Acts once the timer's tick is over, so a dialog the action opens is answered too.
        /// </summary>
        static void Later(Form dialog, Action action)
        {
            dialog.BeginInvoke(action);
        }

        static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
