// Part of the device stand-in (see README): the pseudo-terminal the stand-in answers on.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DeviceStandin
{
    /// <summary>
    /// A pseudo-terminal from libc. The master side is read and written here; the slave side is
    /// put in raw mode and reached through a symlink, which the program opens as its serial port.
    /// </summary>
    public sealed class Pty
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        readonly int master, slave;
        public readonly string Link;

        public Pty(string link)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("Cannot open a pseudo-terminal");
            string slaveName = Marshal.PtrToStringAnsi(ptsname(master));
            // The stand-in keeps the slave open, so the master never reads end-of-file between two
            // opens of the port, and the slave stays raw for whoever opens it next.
            slave = open(slaveName, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            Link = link;
            File.Delete(link);
            if (symlink(slaveName, link) != 0)
                throw new IOException("Cannot link " + link + " to " + slaveName);
        }

        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);

        public int Read(byte[] buffer)
        {
            return (int)read(master, buffer, (IntPtr)buffer.Length);
        }

        public void Write(byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
        }

        public bool Closed { get; private set; }

        /// <summary>
        /// Closes the slave side. The master is closed by its reader once a read ends there, so no
        /// reader is left blocked on a descriptor number that a new pseudo-terminal takes over.
        /// </summary>
        public void Close()
        {
            Closed = true;
            File.Delete(Link);
            close(slave);
        }

        public void CloseMaster()
        {
            close(master);
        }
    }
}
