// Stand-in for System.IO.Ports.SerialPort, compiled in only where the program is not built on
// Windows. Mono's SerialPort never raises DataReceived on Linux and cannot open a pseudo-terminal,
// so this one opens the device as a file, reads it on a background thread into a buffer and raises
// DataReceived when bytes arrive. Only the members that SerialPortService calls are here; line
// settings (baud rate, parity, ...) are kept but not applied to the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    internal class SerialPort : IDisposable
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, EAGAIN = 11;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, ref byte buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(PollFd[] fds, uint count, int timeout);
        [DllImport("libc")] private static extern IntPtr strerror(int errno);

        private readonly string _portName;
        private readonly List<byte> _received = new List<byte>();
        private int _fd = -1;
        private volatile bool _open;
        private Thread _reader;

        public event SerialDataReceivedEventHandler DataReceived;
#pragma warning disable CS0067 // a pseudo-terminal has no line errors to report
        public event SerialErrorReceivedEventHandler ErrorReceived;
#pragma warning restore CS0067

        /// <summary>
        /// baudRate, parity, dataBits and stopBits are dropped here and never reach the device,
        /// which keeps whatever line settings it already has; the real class applies them to the
        /// port when it opens.
        /// </summary>
        public SerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            _portName = portName;
        }

        public Handshake Handshake { get; set; }
        public int ReadTimeout { get; set; } = -1;
        public int WriteTimeout { get; set; } = -1;
        public Encoding Encoding { get; set; } = Encoding.ASCII;
        public bool IsOpen => _open;

        public int BytesToRead
        {
            get { lock (_received) return _received.Count; }
        }

        /// <summary>
        /// The serial devices, as Mono lists them on Linux: USB adapters first, then the built-in ports.
        /// </summary>
        public static string[] GetPortNames()
        {
            return new[] { "ttyUSB*", "ttyACM*", "ttyS*" }
                .SelectMany(pattern => Directory.GetFiles("/dev", pattern).OrderBy(name => name.Length).ThenBy(name => name))
                .ToArray();
        }

        public void Open()
        {
            if (_open)
                throw new InvalidOperationException("The port is already open.");
            _fd = open(_portName, O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (_fd < 0)
                throw new IOException(Error(_portName));
            _open = true;
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "SerialPort " + _portName };
            _reader.Start();
        }

        public void Close()
        {
            if (!_open)
                return;
            _open = false;
            _reader.Join();
            close(_fd);
            _fd = -1;
            lock (_received) _received.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Neither Read nor Write in this stub checks buffer, offset or count, unlike the real
        /// class, which throws ArgumentNullException for a null buffer and
        /// ArgumentOutOfRangeException for a negative offset or count.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (!_open)
                throw new InvalidOperationException("The port is closed.");
            var end = ReadTimeout < 0 ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(ReadTimeout);
            while (true)
            {
                lock (_received)
                {
                    int n = Math.Min(count, _received.Count);
                    if (n > 0)
                    {
                        _received.CopyTo(0, buffer, offset, n);
                        _received.RemoveRange(0, n);
                        return n;
                    }
                }
                if (DateTime.Now >= end)
                    throw new TimeoutException("The read timed out.");
                Thread.Sleep(1);
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!_open)
                throw new InvalidOperationException("The port is closed.");
            var end = WriteTimeout < 0 ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(WriteTimeout);
            while (count > 0)
            {
                long n = (long)write(_fd, ref buffer[offset], (IntPtr)count);
                if (n < 0)
                {
                    if (Marshal.GetLastWin32Error() != EAGAIN)
                        throw new IOException(Error(_portName));
                    if (DateTime.Now >= end)
                        throw new TimeoutException("The write timed out.");
                    Thread.Sleep(1);
                    continue;
                }
                offset += (int)n;
                count -= (int)n;
            }
        }

        private void ReadLoop()
        {
            var fds = new[] { new PollFd { fd = _fd, events = POLLIN } };
            var chunk = new byte[4096];
            while (_open)
            {
                if (poll(fds, 1, 50) <= 0)
                    continue;
                long n = (long)read(_fd, chunk, (IntPtr)chunk.Length);
                if (n <= 0)
                {
                    // The far end is gone (or nothing was there after all): wait, as a quiet line does.
                    Thread.Sleep(50);
                    continue;
                }
                lock (_received) _received.AddRange(chunk.Take((int)n));
                // The event args are null in this stub, while the real class passes a
                // SerialDataReceivedEventArgs whose EventType is Chars or Eof.
                DataReceived?.Invoke(this, null);
            }
        }

        private static string Error(string portName)
        {
            return $"{portName}: {Marshal.PtrToStringAnsi(strerror(Marshal.GetLastWin32Error()))}";
        }
    }
}
