/*
 * Wraps one serial port that sends raw bytes and turns received bytes into frames. A frame starts
 * with 0xBB, has its total length in the second byte and ends with 0x55. Bytes arrive on the
 * port's event thread. They are appended under a lock to a buffer, which is also cleared on
 * connect, disconnect and receive errors. Each complete frame is copied out and then removed.
 * DataReceived, ErrorOccurred and ConnectionStatusChanged are raised by posting to the
 * synchronization context captured when the service was constructed.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;




namespace RENMEMEX
{
 public class SerialPortService : IDisposable
    {
        private SerialPort _serialPort;
        private readonly SynchronizationContext _syncContext;
        private bool _disposed;
        /// <summary>
        /// Passing this limit clears the buffer and throws. The receive handler's catch turns that
        /// into an ErrorOccurred event, so partial frames are lost.
        /// </summary>
        private const int BUFFER_MAX_SIZE = 1024 * 1024; // 1MB 最大缓冲区

        public event EventHandler<byte[]> DataReceived;
        public event EventHandler<string> ErrorOccurred;
        public event EventHandler<bool> ConnectionStatusChanged;
        /// <summary>
        /// Shared by the port's receive thread and the caller's thread, and touched only inside
        /// _bufferLock.
        /// </summary>
        private readonly List<byte> _dataBuffer = new List<byte>();
        private readonly object _bufferLock = new object();

        public SerialPortService()
        {
            // Construct on the thread that should receive the events, usually the UI thread, since
            // every event is posted here.
            _syncContext = SynchronizationContext.Current;
        }

        public string[] GetAvailablePorts() => SerialPort.GetPortNames();

        public bool IsConnected => _serialPort?.IsOpen ?? false;

        /// <summary>
        /// Clears leftover bytes and closes any open port first. The handlers are attached before
        /// Open so that the first bytes already reach OnDataReceived. On failure it reports the
        /// error, tears the port down and rethrows to the caller.
        /// </summary>
        public void Connect(string portName, int baudRate = 256000,
                      Parity parity = Parity.None, int dataBits = 8,
                      StopBits stopBits = StopBits.One)
        {
            lock (_bufferLock)
            {
                _dataBuffer.Clear();
            }

            if (IsConnected) Disconnect();

            try
            {
                _serialPort = new SerialPort(portName, baudRate, parity, dataBits, stopBits)
                {
                    Handshake = Handshake.None,
                    ReadTimeout = 500,
                    WriteTimeout = 500,
                    Encoding = Encoding.UTF8
                };


                _serialPort.DataReceived += OnDataReceived;
                _serialPort.ErrorReceived += OnErrorReceived;
                _serialPort.Open();
                OnConnectionStatusChanged(true);
            }
            catch (Exception ex)
            {
                OnErrorOccurred($"连接失败: {ex.Message}");
                Disconnect();
                throw;
            }
        }

        /// <summary>
        /// Does nothing when no port exists. Failures are reported through ErrorOccurred, not
        /// thrown, and after any failure _serialPort stays set.
        /// </summary>
        public void Disconnect()
        {
            if (_serialPort == null) return;

            try
            {
                lock (_bufferLock)
                {
                    _dataBuffer.Clear();
                }


                // Detaching before Close keeps the handlers from firing on a port that is being
                // closed.
                _serialPort.DataReceived -= OnDataReceived;
                _serialPort.ErrorReceived -= OnErrorReceived;

                if (_serialPort.IsOpen)
                    _serialPort.Close();
                _serialPort.Dispose();
                _serialPort = null;
                OnConnectionStatusChanged(false);
            }
            catch (Exception ex)
            {
                OnErrorOccurred($"断开连接失败: {ex.Message}");
            }
        }

        // 发送十六进制数据
        public void SendHexData(byte[] data)
        {
            // Not being connected is reported as an event, not thrown, so callers get no return
            // value to check.
            if (!IsConnected)
            {
                OnErrorOccurred("未连接到串口设备");
                return;
            }

            try
            {
                // Echoes the outgoing bytes to the console as dash-separated hex pairs.
                Console.WriteLine(BitConverter.ToString(data));
                _serialPort.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                OnErrorOccurred($"发送十六进制数据失败: {ex.Message}");
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread owned by SerialPort, not on the captured context.
        /// </summary>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The port is the sender, as Disconnect on the UI thread may null _serialPort meanwhile.
            SerialPort port = (SerialPort)sender;
            try
            {
                if (!port.IsOpen || port.BytesToRead <= 0)
                    return;

                // 立即读取所有可用数据，避免多次读取
                byte[] newData = new byte[port.BytesToRead];
                int bytesRead = port.Read(newData, 0, newData.Length);

                lock (_bufferLock)
                {
                    // 检查缓冲区大小，防止内存溢出
                    if (_dataBuffer.Count + bytesRead > BUFFER_MAX_SIZE)
                    {
                        _dataBuffer.Clear();
                        throw new InvalidOperationException("接收缓冲区溢出，已清空缓冲区");
                    }

                    // 将新的数据添加到缓冲区
                    _dataBuffer.AddRange(newData);

                    // 尝试提取完整的数据包
                    // Goes on while a try takes bytes: a frame, or a false start with frames behind it.
                    int countBefore = -1;
                    // Stops only when a pass leaves the count unchanged. Pass 1 may drop leading
                    // junk, pass 2 may take a frame, and pass 3 may find too few bytes and change
                    // nothing.
                    while (countBefore != _dataBuffer.Count)
                    {
                        countBefore = _dataBuffer.Count;
                        if (!TryGetCompletePacket(out byte[] completePacket, out int packetLength))
                            continue;

                        // 从缓冲区中移除已经处理的数据包，并在UI线程中触发事件
                        {
                            // completePacket is a copy, so the handler posted below, which runs
                            // later, does not see the buffer change.
                            _dataBuffer.RemoveRange(0, packetLength);

                            // The handler runs later on the captured context, after the lock has
                            // been released.
                            _syncContext.Post(_ =>
                           DataReceived?.Invoke(this, completePacket),
                            null);
                        }
                    }
                  }
        }
            catch (Exception ex)
            {
                // A port that Disconnect closed during this read is no receive error.
                if (!port.IsOpen)
                    return;
                OnErrorOccurred($"接收数据错误: {ex.Message}");
                lock (_bufferLock)
                {
                    _dataBuffer.Clear();
                }
            }
        }
        /// <summary>
        /// Expects the caller to hold _bufferLock. It may remove junk bytes even when it returns
        /// false.
        /// </summary>
        private bool TryGetCompletePacket(out byte[] packetData, out int packetLength)
        {
            packetData = null;
            packetLength = 0;

            if (_dataBuffer.Count == 0)
                return false;

            // 1. 查找包头 0xBB
            int headerIndex = -1;
            for (int i = 0; i < _dataBuffer.Count; i++)
            {
                if (_dataBuffer[i] == 0xBB)
                {
                    headerIndex = i;
                    break;
                }
            }

            if (headerIndex == -1)
            {
                // With no header anywhere, every buffered byte is junk, so all of it is discarded.
                _dataBuffer.Clear();
                return false;
            }

            if (headerIndex > 0)
            {
                _dataBuffer.RemoveRange(0, headerIndex);
            }

            // 确保缓冲区至少有4字节
            if (_dataBuffer.Count < 4)
            {
                return false;
            }

            // 3. 获取数据包长度
            int expectedLength = _dataBuffer[1];

            // 检查是否收集了完整的数据包
            if (_dataBuffer.Count < expectedLength)
            {
                return false;
            }

            // Example: after junk is dropped the buffer holds BB 05 10 20 55. expectedLength is 5,
            // so endIndex is 4, which holds 0x55, and a 5-byte frame is returned.
            int endIndex = expectedLength - 1;

            // A missing trailer, or a length below the 4-byte minimum, means this 0xBB was not a
            // real header. Only that byte is dropped, and the caller, seeing bytes go, searches for
            // the next header at once.
            if (expectedLength < 4 || _dataBuffer[endIndex] != 0x55)
            {
                _dataBuffer.RemoveAt(0);
                return false;
            }

            // 8. 创建完整数据包
            packetData = new byte[expectedLength];
            _dataBuffer.CopyTo(0, packetData, 0, expectedLength);
            packetLength = expectedLength;

            return true;
        }


        private void OnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Maps each SerialError kind to a message, with a generic message for any other value.
            string errorMessage = e.EventType switch
            {
                SerialError.Frame => "帧错误",
                SerialError.Overrun => "超限错误",
                SerialError.RXOver => "接收缓冲区溢出",
                SerialError.RXParity => "奇偶校验错误",
                SerialError.TXFull => "发送缓冲区满",
                _ => "未知串口错误"
            };

            OnErrorOccurred(errorMessage);
        }

        private void OnErrorOccurred(string errorMessage)
        {
            _syncContext.Post(_ => ErrorOccurred?.Invoke(this, errorMessage), null);
        }

        private void OnConnectionStatusChanged(bool isConnected)
        {
            _syncContext.Post(_ => ConnectionStatusChanged?.Invoke(this, isConnected), null);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path closes the port. A second call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            if (disposing)
            {
                Disconnect();
            }
            _disposed = true;
        }

        /// <summary>
        /// Runs with disposing false, so it marks the object disposed without touching the port.
        /// </summary>
        ~SerialPortService()
        {
            Dispose(false);
        }
    }
}
