// Stands in for the USB serial line of the measure car and the batch tester: a Linux pseudo-terminal
// pair, opened with openpty. The host opens PortName with System.IO.Ports like a COM port; the
// device writes into the other end.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Devices
{
    public sealed class PseudoTerminal : IDisposable
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int Fd;
            public short Events;
            public short ReturnedEvents;
        }

        private const short PollOut = 4;
        private const short PollHangUp = 16;
        private const int SetFileStatusFlags = 4;
        private const int NonBlocking = 0x800;

        [DllImport("libc", SetLastError = true)]
        private static extern int openpty(out int master, out int slave, byte[] name, IntPtr termios, IntPtr windowSize);
        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int fcntl(int fd, int command, int argument);
        [DllImport("libc", SetLastError = true)]
        private static extern int poll(ref PollFd fds, UIntPtr count, int timeout);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")]
        private static extern int close(int fd);

        private int master;

        public PseudoTerminal()
        {
            byte[] name = new byte[256];
            if (openpty(out master, out int slave, name, IntPtr.Zero, IntPtr.Zero) != 0)
            {
                throw new InvalidOperationException("openpty failed: " + Marshal.GetLastWin32Error());
            }
            // Raw mode, so that the line carries bytes as they are, and the host side is left closed
            // until the host opens it.
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            close(slave);
            fcntl(master, SetFileStatusFlags, NonBlocking);
            PortName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
        }

        public string PortName { get; private set; }

        /// <summary>
        /// True while the host holds the port open.
        /// </summary>
        public bool IsOpenedByHost
        {
            get
            {
                PollFd fd = new PollFd { Fd = master, Events = PollOut };
                return master >= 0 && poll(ref fd, (UIntPtr)1, 0) >= 0 && (fd.ReturnedEvents & PollHangUp) == 0;
            }
        }

        /// <summary>
        /// Sends to the host; nothing is sent while the host has the port closed or its buffer is full.
        /// </summary>
        public bool Write(byte[] data)
        {
            return IsOpenedByHost && (long)write(master, data, (IntPtr)data.Length) == data.Length;
        }

        public void Dispose()
        {
            if (master >= 0)
            {
                close(master);
                master = -1;
            }
        }
    }
}
