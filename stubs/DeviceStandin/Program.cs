// The device stand-in (see README): a console program that plays the
// motion-controller device on a pseudo-terminal, for trying the program where no device is.
//   mono DeviceStandin.exe /tmp/ttyXCD0 [--family XCD2|XCD] [--type S707|S750|S601|Sxxx|BootLoader]
//        [--axes 2] [--gyro 0..4] [--camera None|QuarkCam|ActiveCam] [--firmware 1.0.0.0] [--serial 12345] [--boot-fails yes]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DeviceStandin
{
    public class Server
    {
        public readonly Device Device;
        public readonly Pty Pty;
        /// <summary>The exchanges logged so far, one line each, as standard error shows them.</summary>
        public readonly List<string> Log = new List<string>();

        public Server(Device device, string link)
        {
            Device = device;
            Pty = new Pty(link);
            // The first answer would otherwise wait for the JIT, longer than the program's 10 ms probe.
            Process(new List<byte> { 0xE4, 0xA5, 0xA4, 0xD5, 6, 3, 0, 7, 0xDA }, false);
            Hex(new byte[1]);
        }

        public Thread Start()
        {
            var thread = new Thread(Run) { IsBackground = true };
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Reads frames E4 A5 addr D5 n body DA (n = body length + 3) and answers each in the same
        /// framing.
        /// </summary>
        public void Run()
        {
            var input = new List<byte>();
            var chunk = new byte[4096];
            while (true)
            {
                int n = Pty.Read(chunk);
                if (n <= 0)
                {
                    if (Pty.Closed)
                    {
                        Pty.CloseMaster();
                        return;
                    }
                    Thread.Sleep(20);
                    continue;
                }
                input.AddRange(chunk.Take(n));
                byte[] replies = Process(input, true);
                if (replies.Length > 0)
                    Pty.Write(replies);
            }
        }

        /// <summary>
        /// Takes the complete frames off the front of input and returns the framed answers; with
        /// log set, each exchange goes to standard error as one line.
        /// </summary>
        public byte[] Process(List<byte> input, bool log)
        {
            var output = new List<byte>();
            while (input.Count >= 5)
            {
                if (input[0] != 0xE4 || input[1] != 0xA5 || input[3] != 0xD5)
                {
                    input.RemoveAt(0);
                    continue;
                }
                int length = input[4];
                if (input.Count < length + 3)
                    break;
                byte address = input[2];
                byte[] body = input.Skip(5).Take(length - 3).ToArray();
                if (input[length + 2] != 0xDA || body.Length < 3)
                {
                    input.RemoveAt(0);
                    continue;
                }
                input.RemoveRange(0, length + 3);
                byte[] reply;
                lock (Device)
                    reply = Device.Answer(body);
                if (log)
                {
                    string line = string.Format("grp {0} cmd {1} [{2}] -> {3}", body[1], body[2], Hex(body.Skip(3)), reply == null ? "no answer" : "[" + Hex(reply) + "]");
                    lock (Log)
                        Log.Add(line);
                    Console.Error.WriteLine(line);
                }
                if (reply != null)
                    output.AddRange(new byte[] { 0xE4, 0xA5, address, 0xD5, (byte)(reply.Length + 3) }.Concat(reply).Concat(new byte[] { 0xDA }));
            }
            return output.ToArray();
        }

        static string Hex(IEnumerable<byte> bytes)
        {
            return string.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        public static void Main(string[] args)
        {
            var device = new Device();
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--family": device.Family = (byte)(value.ToUpper() == "XCD" ? 0 : 128); break;
                    case "--type": device.Type = (byte)(Array.IndexOf(new[] { "", "SXXX", "BOOTLOADER", "S750", "S601", "S707" }, value.ToUpper())); break;
                    case "--axes": device.Axes = byte.Parse(value); break;
                    case "--gyro": device.GyroType = byte.Parse(value); break;
                    case "--camera": device.CameraType = (byte)Array.IndexOf(new[] { "NONE", "QUARKCAM", "ACTIVECAM" }, value.ToUpper()); break;
                    case "--firmware": device.Firmware = value.Split('.').Select(byte.Parse).ToArray(); break;
                    case "--serial": device.Serial = uint.Parse(value); break;
                    case "--boot-fails": device.BootFails = value == "yes"; break;
                }
            }
            var server = new Server(device, args.Length > 0 ? args[0] : "/tmp/ttyXCD0");
            Console.WriteLine(server.Pty.Link);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Pty.Close();
            server.Run();
        }
    }
}
