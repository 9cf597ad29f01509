// Stand-in for System.IO.Ports.SerialPort under Mono, whose class cannot open a pseudo-terminal and
// never raises DataReceived. It opens the device file in raw mode and reads it on its own thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace UVpadViewer2_0
{
    /// <summary>
    /// Only the members the program calls. Received bytes are buffered and DataReceived is raised
    /// on the reader thread, so handler calls never overlap. Close stops the reader before it
    /// closes the descriptor, so no read is left on a descriptor that is reused later.
    /// </summary>
    class SerialPort
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, F_SETFL = 4;
        private const int TCSANOW = 0, TCIFLUSH = 0;
        private const short POLLIN = 1;
        /// <summary>
        /// How long the reader waits in poll before it looks at the stop flag again.
        /// </summary>
        private const int PollMs = 20;

        private static readonly SerialDataReceivedEventArgs charsArgs = (SerialDataReceivedEventArgs)Activator.CreateInstance(
            typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);

        private readonly object gate = new object();
        private readonly List<byte> received = new List<byte>();
        private volatile int fd = -1;
        private volatile bool stop;
        private Thread reader;

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName { get; set; } = "";
        public int BaudRate { get; set; } = 9600;
        public int DataBits { get; set; } = 8;
        public Parity Parity { get; set; } = Parity.None;
        public bool IsOpen => fd >= 0;

        public int BytesToRead
        {
            get { lock (received) return received.Count; }
        }

        /// <summary>
        /// USB serial devices only, as the device shows up on Linux.
        /// </summary>
        public static string[] GetPortNames()
        {
            return Directory.GetFiles("/dev", "ttyUSB*").Concat(Directory.GetFiles("/dev", "ttyACM*")).OrderBy(s => s).ToArray();
        }

        public void Open()
        {
            lock (gate)
            {
                if (IsOpen) throw new InvalidOperationException("The port is already open.");
                int f = open(PortName, O_RDWR | O_NOCTTY | O_NONBLOCK);
                if (f < 0) throw new IOException("Cannot open " + PortName + " (errno " + Marshal.GetLastWin32Error() + ")");
                // Raw 8N1 at the chosen speed. Input left from before the open is dropped, as a
                // closed port would have lost it.
                byte[] tio = new byte[256];
                if (tcgetattr(f, tio) != 0)
                {
                    close(f);
                    throw new IOException(PortName + " is not a terminal");
                }
                cfmakeraw(tio);
                cfsetspeed(tio, SpeedCode(BaudRate));
                tcsetattr(f, TCSANOW, tio);
                tcflush(f, TCIFLUSH);
                fcntl(f, F_SETFL, 0);
                lock (received) received.Clear();
                stop = false;
                fd = f;
                reader = new Thread(ReadLoop) { IsBackground = true, Name = "SerialPort " + PortName };
                reader.Start();
            }
        }

        public void Close()
        {
            lock (gate)
            {
                if (!IsOpen) return;
                stop = true;
                if (Thread.CurrentThread != reader) reader.Join();
                close(fd);
                fd = -1;
            }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                int n = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, n);
                received.RemoveRange(0, n);
                return n;
            }
        }

        public void Write(string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            Write(b, 0, b.Length);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            for (int done = 0; done < count;)
            {
                int n = write(fd, ref buffer[offset + done], (IntPtr)(count - done)).ToInt32();
                if (n < 0) throw new IOException("Write to " + PortName + " failed (errno " + Marshal.GetLastWin32Error() + ")");
                done += n;
            }
        }

        private void ReadLoop()
        {
            byte[] buf = new byte[4096];
            PollFd p = new PollFd { fd = fd, events = POLLIN };
            while (!stop)
            {
                p.revents = 0;
                if (poll(ref p, 1, PollMs) <= 0) continue;
                int n = (p.revents & POLLIN) != 0 ? read(p.fd, buf, (IntPtr)buf.Length).ToInt32() : 0;
                if (n <= 0)
                {
                    // Hang-up or error: wait instead of spinning until the port is closed.
                    Thread.Sleep(PollMs);
                    continue;
                }
                lock (received) received.AddRange(buf.Take(n));
                DataReceived?.Invoke(this, charsArgs);
            }
        }

        private static uint SpeedCode(int baud)
        {
            switch (baud)
            {
                case 19200: return 0xE;
                case 38400: return 0xF;
                case 57600: return 0x1001;
                case 115200: return 0x1002;
                default: return 0xD; // 9600
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, ref byte buf, IntPtr count);
        [DllImport("libc")] private static extern int poll(ref PollFd fds, uint nfds, int timeout);
        [DllImport("libc")] private static extern int fcntl(int fd, int cmd, int arg);
        [DllImport("libc")] private static extern int tcgetattr(int fd, [Out] byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw([In, Out] byte[] termios);
        [DllImport("libc")] private static extern int cfsetspeed([In, Out] byte[] termios, uint speed);
        [DllImport("libc")] private static extern int tcflush(int fd, int queue);
    }
}
