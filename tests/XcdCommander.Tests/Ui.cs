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
            Click(main, "bConnect");
            Assert.False(Find<Button>(main, "bConnect").Enabled);
            return main;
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
        /// Runs the action and closes the message boxes it shows, returning their texts.
        /// </summary>
        public static List<string> Messages(Action action)
        {
            var texts = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    texts.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text).Where(t => t != "")) + " " + MessageText(box));
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return texts;
        }

        static string MessageText(Form box)
        {
            var field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? "" : (string)field.GetValue(box);
        }
    }
}
