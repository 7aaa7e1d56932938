using System;
using System.IO;
using System.Linq;
using DeviceStandin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XcdCommander.Tests
{
    /// <summary>
    /// Starts the device stand-in on a pseudo-terminal of its own and connects the program's
    /// controller to it, the way the main window does.
    /// </summary>
    static class StandIn
    {
        public static Server Start(Action<Device> setup = null)
        {
            var device = new Device();
            if (setup != null)
                setup(device);
            var server = new Server(device, Path.Combine(Path.GetTempPath(), "ttyXCD" + Guid.NewGuid().ToString("N")));
            server.Start();
            return server;
        }

        /// <summary>
        /// The exchanges logged since the last call whose request starts with the text, for
        /// example "grp 6 cmd 6 [0D 00"; the log is emptied.
        /// </summary>
        public static int Sent(Server server, string request)
        {
            lock (server.Log)
            {
                int count = server.Log.Count(l => l.StartsWith(request));
                server.Log.Clear();
                return count;
            }
        }

        public static Xcd2Controller Connect(Server server)
        {
            var controller = XCD_NanoCommander.Form1.Xcd2Controller;
            controller.DisableWrite = false;
            // The program probes with a 10 ms timeout; a busy test machine may miss it once.
            Assert.Contains(Enumerable.Range(0, 3), i => controller.TestPort(server.Pty.Link, 115200) >= 0);
            controller.comname = server.Pty.Link;
            Assert.True(controller.CommOpen(115200));
            return controller;
        }
    }
}
